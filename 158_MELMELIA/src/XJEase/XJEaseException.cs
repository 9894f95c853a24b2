/*
 * Root exception for XJEase code, built on Common.RuntimeException, with the standard constructors
 * including the serialization one, plus helpers that throw internal compiler errors.
 */
using System;
using System.Runtime.Serialization;
using MELMELIA.Common;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// Base class for exceptions defined in this assembly
    /// </summary>
    [Serializable]
    public class XJEaseException : Common.RuntimeException
    {
        public XJEaseException()
        {
        }

        public XJEaseException(string message) : base(message)
        {
        }

        public XJEaseException(string message, Exception inner) : base(message, inner)
        {
        }

        protected XJEaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// User-friendly exception for a compiler error,
        /// </summary>
        internal static void InternalCompilerError(string msg = null)
        {
            // Both overloads always throw: a null message gives the bare text, otherwise it
            // follows a colon, so "bad node" becomes "Internal compiler error: bad node".
            if (msg == null)
            {
                throw new XJEaseException("Internal compiler error");
            }
            else
            {
                throw new XJEaseException("Internal compiler error: " + msg);
            }
        }

        internal static void InternalCompilerError(string format, params object[] args)
        {
            // The text is formatted first, then handed to the single-string overload.
            InternalCompilerError(string.Format(format, args));
        }
    }
}
