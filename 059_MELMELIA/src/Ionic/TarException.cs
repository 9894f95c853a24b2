using System;
using System.Runtime.Serialization;

namespace Ionic
{
    /// <summary>
    /// Indicates an error occured during a tar operation.
    /// </summary>
    [Serializable]
    public class TarException
       : Exception
    {
        /// <summary>
        /// Constructs TarException.
        /// </summary>
        public TarException()
            : base()
        {
        }

        /// <summary>
        /// Constructs TarException with the specified message.
        /// </summary>
        /// <param name="message">Message that indicates why the exception was thrown.</param>
        public TarException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructs TarException with the specified message and inner exception.
        /// </summary>
        /// <param name="message">Message that indicates why the exception was thrown.</param>
        /// <param name="inner">Inner exception which caused this exception to be thrown</param>
        public TarException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Allows an exception to be transmitted across AppDomains. 
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming Context.</param>
        protected TarException(System.Runtime.Serialization.SerializationInfo info,
           System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
