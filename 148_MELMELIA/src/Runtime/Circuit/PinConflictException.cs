/*
 * CircuitException subtype for pin conflicts, offering the same four constructors, the
 * serialization one included, each passing straight to its base.
 */
namespace MELMELIA.Runtime.Circuit
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class PinConflictException : CircuitException
    {
        public PinConflictException()
        {
        }

        public PinConflictException(string message) : base(message)
        {
        }

        public PinConflictException(string message, Exception inner) : base(message, inner)
        {
        }

        protected PinConflictException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
