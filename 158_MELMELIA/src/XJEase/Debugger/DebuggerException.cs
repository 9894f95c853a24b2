/*
 * Exception for debugger failures, derived from XJEaseException, with the usual constructors plus
 * the protected serialization one that [Serializable] needs.
 */
using System;

namespace MELMELIA.XJEase.Debugger
{
    [Serializable]
    public class DebuggerException : XJEaseException
    {
        public DebuggerException()
        {
        }

        public DebuggerException(string message) : base(message)
        {
        }

        public DebuggerException(string message, Exception inner) : base(message, inner)
        {
        }

        protected DebuggerException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
