/*
 * Raised by the integer value code on division by zero or an oversized shift count. Every
 * constructor forwards to RuntimeException, the protected one for deserialisation.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace MELMELIA.Common.XJInteger
    {
    [Serializable()]
    public class XJIntegerException:RuntimeException
        {
        protected XJIntegerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public XJIntegerException(string message, Exception inner) : base(message, inner) { }
        public XJIntegerException(string message) : base(message) { }
        public XJIntegerException() : base() { }
        }
    }
