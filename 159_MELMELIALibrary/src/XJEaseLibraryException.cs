using System;
using System.Runtime.Serialization;

namespace MELMELIA.Library
{
    /// <summary>
    /// A library database that cannot be created, opened or read.
    /// </summary>
    [Serializable]
    public class XJEaseLibraryException : Exception
    {
        public XJEaseLibraryException(string message) : base(message)
        {
        }

        public XJEaseLibraryException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected XJEaseLibraryException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
