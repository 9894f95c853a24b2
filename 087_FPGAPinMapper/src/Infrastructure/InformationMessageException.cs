/*
 * An exception type that passes a message, and optionally an inner exception, to the base
 * Exception.
 */
using System;

namespace FPGA.PinMapper.Infrastructure
{
    [Serializable]
    public class InformationMessageException : Exception
    {
        public InformationMessageException(string message) : base(message)
        {
        }

        public InformationMessageException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
