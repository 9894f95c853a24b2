/*
 * Defines the exception raised for an unexpected dialog box, with the usual constructors including
 * one for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Common
{
    [Serializable]
    public class UnexpectedDialogBoxException : Exception
    {
        /// <summary>
        /// Chains to the message constructor so a fixed default message is used instead of the base
        /// class's generic one.
        /// </summary>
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
        /// Restores the exception from serialized data, matching the Serializable attribute.
        /// </summary>
        protected UnexpectedDialogBoxException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
