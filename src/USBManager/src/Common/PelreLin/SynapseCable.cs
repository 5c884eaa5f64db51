using System.Collections.ObjectModel;

namespace PelreLin
{
    /// <summary>
    /// Describes the IFE cable attached to USB Scanner
    /// </summary>
    public class SynapseCable
    {
        #region Private members
        private string nameField;                        //cable name
        /// <summary>
        /// Matched against the decoded cable id after trailing '\0' is trimmed. It is written one
        /// octet per character, and a three-character id is padded to four octets.
        /// </summary>
        private string _iD;                        //cable Id
        /// <summary>
        /// This is the minimum number of data bytes written for this cable. The entry grows when a
        /// supplied parameter's byte index lies beyond it.
        /// </summary>
        private int _bufferSize;                 //buffer size
        private Collection<SynapseParameter> _SynapseParameters = new Collection<SynapseParameter>();
        #endregion

        #region Constructor
        /// <summary>
        /// initializing constructor
        /// </summary>
        /// <param name="name">Cable name</param>
        /// <param name="id">Cable Hex Value</param>
        /// <param name="size">Cable BufferSize</param>
        /// <param name="sp">Synapse Parameters</param>
        internal SynapseCable(string name, string id, int size, Collection<SynapseParameter> sp)
        {
            nameField = name;
            _iD = id;
            _bufferSize = size;
            // The parameter collection is kept by reference, as passed in.
            _SynapseParameters = sp;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Gets the value of the id field.
        /// </summary>
        public string Id
        {
            get
            {
                return _iD;
            }
        }
        /// <summary>
        /// Gets the value of the name field.
        /// </summary>
        public string CableName
        {
            get
            {
                return nameField;
            }
        }
        /// <summary>
        /// Gets the value of the Cable Buffer Size field.
        /// </summary>
        public int BufferSize
        {
            get
            {
                return _bufferSize;
            }
        }
        /// <summary>
        /// Gets the value of the Synapse Parameters field.
        /// </summary>
        public Collection<SynapseParameter> SynapseParameters
        {
            get
            {
                return _SynapseParameters;
            }
        }
        #endregion
        
    }
}
