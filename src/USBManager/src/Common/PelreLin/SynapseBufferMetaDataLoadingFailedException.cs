using System;
using System.Runtime.Serialization;

namespace PelreLin
{
    /// <summary>
    /// Exception that occurs when Synapse Buffer Meta Data loading failed.
    /// </summary>
    [Serializable]
    public class SynapseBufferMetaDataLoadingFailedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the SynapseBufferMetaDataLoadingFailedException class with no error message.
        /// </summary>
        public SynapseBufferMetaDataLoadingFailedException() : base() { }

        /// <summary>
        /// Initializes a new instance of the SynapseBufferMetaDataLoadingFailedException class with a error message.
        /// </summary>
        /// <param name="errorMessage">the error message.</param>
        public SynapseBufferMetaDataLoadingFailedException(string errorMessage) : base(errorMessage) { }

        /// <summary>
        /// Initializes a new instance of the SynapseBufferMetaDataLoadingFailedException class with a error message, 
        /// and an inner exception object.
        /// </summary>
        /// <param name="errorMessage">the error message.</param>
        /// <param name="innerEx">the inner exception object</param>
        public SynapseBufferMetaDataLoadingFailedException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">streaming context</param>
        protected SynapseBufferMetaDataLoadingFailedException(SerializationInfo info, StreamingContext context) : 
            base(info, context) { }
    }
}
