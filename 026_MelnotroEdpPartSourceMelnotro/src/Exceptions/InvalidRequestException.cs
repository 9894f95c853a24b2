using System;

namespace Melnotro.Edp.PartSource.Melnotro.Exceptions
{
    [Serializable]
    public class InvalidRequestException : Exception
    {
        private const string Prefix = "Invalid request: ";

        public InvalidRequestException(string message)
            : base(Prefix + message)
        {
        }

        public InvalidRequestException(string message, Exception inner)
            : base(Prefix + message, inner)
        {
        }
    }
}
