/*
 * Exception thrown for circuit faults, built on RuntimeException, with the standard constructors
 * including the serialization constructor so it can cross serialization boundaries.
 */
namespace MELMELIA.Runtime.Circuit
{
    using System;
    using System.Runtime.Serialization;

    using MELMELIA.Common;

    [Serializable]
    public class CircuitException : RuntimeException
    {

        public CircuitException()
        {
        }

        public CircuitException(string message) : base(message)
        {
        }

        public CircuitException(string message, Exception inner) : base(message, inner)
        {
        }

        protected CircuitException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
