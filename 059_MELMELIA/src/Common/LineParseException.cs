/*
 * Exception for parse errors tied to a line reader: the reader-based constructors capture the
 * reader's current location and pass it with a message to ParseException, while the rest forward
 * location, message, inner exception or serialization data unchanged.
 */
using System;
using System.Runtime.Serialization;
using MELMELIA.IO;

namespace MELMELIA.Common
{
    [Serializable]
    public class LineParseException : ParseException
    {
        public LineParseException(LineStreamReader stream) : this(stream, "Invalid input")
        {
        }

        /// <summary>
        /// The location is read when the exception is built, so it reports wherever the reader
        /// stands at that moment; a null stream throws NullReferenceException.
        /// </summary>
        public LineParseException(LineStreamReader stream, string message) : base(stream.CurrentLocation, message)
        {
        }

        /// <summary>
        /// string.Format runs before delegating, so a bad format or argument mismatch throws
        /// FormatException instead of this exception.
        /// </summary>
        public LineParseException(LineStreamReader stream, string format, params object[] args) : this(stream, string.Format(format, args))
        {
        }

        protected LineParseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public LineParseException()
        {
        }

        public LineParseException(string message) : base(message)
        {
        }

        public LineParseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public LineParseException(FileLocation location, string message) : base(location, message)
        {
        }

        public LineParseException(FileLocation location, string message, Exception inner) : base(location, message, inner)
        {
        }
    }
}
