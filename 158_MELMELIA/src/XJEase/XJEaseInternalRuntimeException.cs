using System;
using System.Runtime.Serialization;
using MELMELIA.Common;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// Exception type used for internal functional XJEase exceptions, designed to be translated to a user-friendly message at various points of processing
    /// </summary>
    [Serializable]
    public class XJEaseInternalRuntimeException : XJEaseRuntimeException
    {
        public XJEaseInternalRuntimeException(string message)
            : base(message)
        {
        }

        public XJEaseInternalRuntimeException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public XJEaseInternalRuntimeException(FileLocation location, string message)
            : base(location, message)
        {
        }

        public XJEaseInternalRuntimeException(FileLocation location, string message, Exception inner)
            : base(location, message, inner)
        {
        }

        /// <summary>
        /// Deserialisation goes through the base so that the location is restored as well.
        /// </summary>
        protected XJEaseInternalRuntimeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
