/*
 * Thrown by LDDFile when a user truth table name contains a parenthesis or matches a built-in
 * gate's output name; each constructor passes its arguments unchanged to ArgumentException.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.ProjectClasses.Logic
{
    [Serializable]
    public class InvalidTTNameException : ArgumentException
    {
        public InvalidTTNameException()
        {
        }

        public InvalidTTNameException(string message)
            : base(message)
        {
        }

        public InvalidTTNameException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected InvalidTTNameException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
