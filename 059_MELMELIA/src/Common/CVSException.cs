/*
 * Defines a general exception for cvs failures and a subclass for cvs exiting with an error code.
 * Both are serializable and provide the usual exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Common
{
    #region CvsException

    [Serializable]
    public class CvsException : Exception
    {
        public CvsException()
        {
        }

        public CvsException(string message)
            : base(message)
        {
        }

        public CvsException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor; no extra fields are read because the class adds none.
        /// </summary>
        protected CvsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    #endregion

    #region CvsExitCodeException

    [Serializable]
    public class CvsExitCodeException : CvsException
    {
        public CvsExitCodeException()
        {
        }

        /// <summary>
        /// The exit code is written into the message text only and is not kept in a separate
        /// property.
        /// </summary>
        public CvsExitCodeException(int exitCode)
            : this(string.Format("cvs exited with exit code {0}", exitCode))
        {
        }

        /// <summary>
        /// The text goes on a new line after the code, so code 1 with "x" gives "cvs exited with
        /// exit code 1\r\nx".
        /// </summary>
        public CvsExitCodeException(int exitCode, string text)
            : this(string.Format("cvs exited with exit code {0}\r\n{1}", exitCode, text))
        {
        }

        public CvsExitCodeException(string message)
            : base(message)
        {
        }

        public CvsExitCodeException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected CvsExitCodeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    #endregion
}
