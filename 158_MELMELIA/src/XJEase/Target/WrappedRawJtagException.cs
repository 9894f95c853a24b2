/*
 * Wraps another exception, reusing its message and keeping it as the inner exception. The
 * protected constructor supports [Serializable] deserialisation.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.XJEase.Target
{
    [Serializable]
    public class WrappedRawJtagException : Exception
    {
        public WrappedRawJtagException(Exception inner)
            : base(inner.Message, inner)
        {
        }

        protected WrappedRawJtagException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
