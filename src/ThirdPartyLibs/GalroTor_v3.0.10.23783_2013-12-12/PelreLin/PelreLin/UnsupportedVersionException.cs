using System;

namespace PelreLin
{
    /// <summary>
    /// Exception thrown when the specified version is not defined
    /// in the meta file
    /// </summary>
#if !NETFX_CORE
    [Serializable()]
#endif
    public class UnsupportedVersionException : Exception
    {
        /// <summary>
        /// Contructor
        /// </summary>
        public UnsupportedVersionException()
        {
        }

        /// <summary>
        ///             Overloaded Constructor for initializing when user defined exception message is thrown
        /// </summary>
        /// <param name="errorMessage"></param>
        public UnsupportedVersionException(string errorMessage)
            : base(errorMessage)
        {
        }

        /// <summary>
        /// Overloaded Contructor for initializing when User defined exception message is thrown
        /// </summary>
        /// <param name="errorMessage">Message associated with exception</param>
        /// <param name="innerEx">Inner exception if any</param>
        public UnsupportedVersionException(string errorMessage, Exception innerEx)
            :
                base(errorMessage, innerEx)
        {
        }

#if !NETFX_CORE
        /// <summary>
        ///  SerializationInfo encapsulates all the information required to serialize and de-serialize an exception object
        /// </summary>
        /// <param name="info">Class that holds all the data needed to serialize or deserialize an Exception</param>
        /// <param name="context">Context for remoting</param>
        protected UnsupportedVersionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
#endif
    }
}
