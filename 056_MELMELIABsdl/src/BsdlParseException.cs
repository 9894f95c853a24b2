using System;
using MELMELIA.Common;

namespace MELMELIA.Bsdl
{
    // Any exceptions which propagate out of BSDL parse/build code should be
    // converted to errors and MUST NOT propagate out of BsdlParser.Parse()
    // (See use in BsdlParser.Parse).
    [Serializable]
    internal class BsdlParseException : ParseException
    {
        /// <summary>
        /// Spec reference attached to the failure, or null when none was given.
        /// </summary>
        public string SpecRef { get; }

        /// <summary>
        /// Message-only form; the location is left to the base class.
        /// </summary>
        public BsdlParseException(string message, string specRef = null) : base(message)
        {
            SpecRef = specRef;
        }

        public BsdlParseException(FileLocation location, string message, string specRef = null) : base(location, message)
        {
            SpecRef = specRef;
        }
    }
}
