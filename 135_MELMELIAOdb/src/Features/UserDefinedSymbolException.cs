/*
 * Raised by UserDefinedSymbols when a symbol file is missing or unreadable. SymbolFactory catches
 * this type and turns it into a warning with an empty symbol, while other OdbExceptions still
 * propagate.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Odb.Features
{
    [Serializable]
    public class UserDefinedSymbolException : OdbException
    {
        public UserDefinedSymbolException()
        {
        }

        public UserDefinedSymbolException(string message)
            : base(message)
        {
        }

        public UserDefinedSymbolException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected UserDefinedSymbolException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
