using System;
using System.Runtime.Serialization;

namespace MELMELIA.Hwif
{
    /// <summary>
    /// Thrown by a test item to report failure. RunTest maps it to Failed without adding its
    /// message to ErrorMessages.
    /// </summary>
    [Serializable]
    public class XJLinkTestFailedException : MELMELIA.Hwif.HardwareException
    {
        // Constructor needed for serialization when exception propagates from a remoting server to the client.
        protected XJLinkTestFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public XJLinkTestFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public XJLinkTestFailedException(string message)
            : base(message)
        {
        }

        public XJLinkTestFailedException()
        {
        }
    }
}
