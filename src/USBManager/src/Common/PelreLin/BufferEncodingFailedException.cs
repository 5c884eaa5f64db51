using System;
using System.Runtime.Serialization;

namespace PelreLin
{
    /// <summary>
    /// Exception that occurs when Synapse buffer encoding failed.
    /// </summary>
    [Serializable]
    public class BufferEncodingFailedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the BufferEncodingFailedException class with no error message.
        /// </summary>
        public BufferEncodingFailedException() : base() { }

        /// <summary>
        /// Initializes a new instance of the BufferEncodingFailedException class with a error message.
        /// </summary>
        /// <param name="errorMessage">the error message.</param>
        public BufferEncodingFailedException(string errorMessage) : base(errorMessage) { }
        /// <summary>
        /// Initializes a new instance of the BufferEncodingFailedException class with a error message,
        /// and an inner exception object.
        /// </summary>
        /// <param name="errorMessage">the error message.</param>
        /// <param name="innerEx">the inner exception object</param>
        public BufferEncodingFailedException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">streaming context</param>
        protected BufferEncodingFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
