using System;
using System.Runtime.Serialization;

namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// An exception thrown from XJEase jtag functions
    /// </summary>
    [Serializable]
    public class XJEaseFunctionCallException : XJEaseException
    {
        /// <summary>
        /// Constructs a new XJEaseFunctionCallException
        /// </summary>
        public XJEaseFunctionCallException()
        {
        }

        /// <summary>
        /// Constructs a new XJEaseFunctionCallException with a message
        /// </summary>
        public XJEaseFunctionCallException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructs a new XJEaseFunctionCallException with a message and
        /// inner exception
        /// </summary>
        public XJEaseFunctionCallException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Used to deserialize the XJEaseFunctionCallException
        /// </summary>
        protected XJEaseFunctionCallException(SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
            
        }
    }
}
