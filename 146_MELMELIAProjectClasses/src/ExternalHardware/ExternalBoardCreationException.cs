/*
 * Custom exception that adds no state, offering empty, message, and message-plus-inner-cause
 * constructors that pass straight through to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.ProjectClasses.ExternalHardware
{
    [Serializable]
    public class ExternalBoardCreationException : Exception
    {
        public ExternalBoardCreationException()
        {
        }

        public ExternalBoardCreationException(string message) : base(message)
        {
        }

        public ExternalBoardCreationException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor that restores the base exception's stored state, used
        /// together with the Serializable attribute.
        /// </summary>
        protected ExternalBoardCreationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
