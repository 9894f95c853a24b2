/*
 * Exception for a dialog box that appears where none was expected; the parameterless constructor
 * supplies a default message.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Test.Ui
{
    [Serializable]
    public class UnexpectedDialogBoxException : Exception
    {
        public UnexpectedDialogBoxException() : this("Unexpected dialog box")
        {
        }

        public UnexpectedDialogBoxException(string message) : base(message)
        {
        }

        public UnexpectedDialogBoxException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor the runtime uses to rebuild the exception from serialized
        /// data, matching the Serializable attribute.
        /// </summary>
        protected UnexpectedDialogBoxException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
