/*
 * Declares a serializable exception that carries only a message.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Controls
{
    [Serializable]
    public class ControlValidationException : Exception
    {
        public ControlValidationException(string message) : base(message) { }

        /// <summary>
        /// Rebuilds the exception from serialized data through the base constructor.
        /// </summary>
        public ControlValidationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
