using System;
using System.Runtime.Serialization;


namespace PelreLin
{

    /// <summary>
    /// Exception that occurs when buffer decoding failed.
    /// </summary>
    [Serializable]
    public class BufferDecodingFailedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the BufferDecodingFailedException class with no error message.
        /// </summary>
        public BufferDecodingFailedException() : base() { }

        /// <summary>
        /// Initializes a new instance of the BufferDecodingFailedException class with a error message.
        /// </summary>
        /// <param name="errorMessage">the error message.</param>
        public BufferDecodingFailedException(string errorMessage) : base(errorMessage) { }
        /// <summary>
        /// Initializes a new instance of the BufferDecodingFailedException class with a error message,
        /// and an inner exception object.
        /// </summary>
        /// <param name="errorMessage">the error message.</param>
        /// <param name="innerEx">the inner exception object</param>
        public BufferDecodingFailedException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">streaming context</param>
        protected BufferDecodingFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
