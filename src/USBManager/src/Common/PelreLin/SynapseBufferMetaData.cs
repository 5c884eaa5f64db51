using System.Collections.ObjectModel;

namespace PelreLin
{
    /// <summary>
    /// Describes the installed cables and their parameter information from the buffer.
    /// </summary>
    public class SynapseBufferMetaData
    {
        private Collection<SynapseVersion> _SynapseVersions = new Collection<SynapseVersion>();
        /// <summary>
        /// initializing constructor
        /// </summary>
        /// <param name="sv">The Synapse versions.</param>
        internal SynapseBufferMetaData(Collection<SynapseVersion> sv)
        {
            // The caller's collection is kept by reference, not copied, so later changes to it
            // show through SynapseVersions. A null argument is stored as given.
            _SynapseVersions = sv;
        }

        /// <summary>
        ///  List for Synapse Versions 
        /// </summary>
        public Collection<SynapseVersion> SynapseVersions
        {
            get
            {
                return _SynapseVersions;
            }
        }

        
    }
}
