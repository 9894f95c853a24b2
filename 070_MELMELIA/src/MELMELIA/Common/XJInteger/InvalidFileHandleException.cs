/*
 * Thrown when a FileValue cannot resolve its handle to an open file. The parameterless constructor
 * supplies a default message, and the protected constructor rebuilds the serializable exception
 * from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Common.XJInteger
{
    [Serializable]
    public class InvalidFileHandleException : RuntimeException
    {
        protected InvalidFileHandleException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public InvalidFileHandleException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public InvalidFileHandleException(string message)
            : base(message)
        {
        }

        public InvalidFileHandleException()
            : base("File handle invalid.")
        {
        }
    }
}
