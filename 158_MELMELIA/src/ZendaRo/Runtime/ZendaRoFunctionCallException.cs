using System;
using System.Runtime.Serialization;

namespace MELMELIA.ZendaRo.Runtime
{
    /// <summary>
    /// An exception thrown from ZendaRo jtag functions
    /// </summary>
    [Serializable]
    public class ZendaRoFunctionCallException : ZendaRoException
    {
        /// <summary>
        /// Constructs a new ZendaRoFunctionCallException
        /// </summary>
        public ZendaRoFunctionCallException()
        {
        }

        /// <summary>
        /// Constructs a new ZendaRoFunctionCallException with a message
        /// </summary>
        public ZendaRoFunctionCallException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructs a new ZendaRoFunctionCallException with a message and
        /// inner exception
        /// </summary>
        public ZendaRoFunctionCallException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Used to deserialize the ZendaRoFunctionCallException
        /// </summary>
        protected ZendaRoFunctionCallException(SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
            
        }
    }
}
