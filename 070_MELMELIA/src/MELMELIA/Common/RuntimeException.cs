using System;
using System.Runtime.Serialization;

namespace MELMELIA.Common
{
    /// <summary>Base of the errors raised while a test program runs.</summary>
    [Serializable]
    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(string message, Exception innerException) : base(message, innerException) { }
        protected RuntimeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The running operation was asked to stop.</summary>
    [Serializable]
    public class RuntimeInterruptedException : RuntimeException
    {
        public RuntimeInterruptedException() { }
        public RuntimeInterruptedException(string message) : base(message) { }
        public RuntimeInterruptedException(string message, Exception innerException) : base(message, innerException) { }
        protected RuntimeInterruptedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
