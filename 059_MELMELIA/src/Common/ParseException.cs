/*
 * Carries a parse error together with the file location it came from, and puts that location ahead
 * of the message when one is set.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Common
{
    [Serializable]
    public class ParseException : Exception
    {
        public FileLocation Location { get; }

        public string MessageWithLocation
        {
            get
            {
                // An empty location gives the bare message; otherwise the location's text, a colon
                // and then the message.
                return Location.IsEmpty
                    ? Message
                    : $"{Location}: {Message}";
            }
        }

        public ParseException() { }
        public ParseException(string message) : base(message) { }
        public ParseException(string message, Exception innerException) : base(message, innerException) { }
        public ParseException(FileLocation location, string message) : this(message)
        {
            Location = location;
        }
        public ParseException(FileLocation location, string message, Exception inner) : this(message, inner)
        {
            Location = location;
        }

        /// <summary>
        /// The location is read back under the same "Location" key that GetObjectData writes, so it
        /// survives serialization alongside the base exception data.
        /// </summary>
        protected ParseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Location = (FileLocation)info.GetValue("Location", typeof(FileLocation));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Location", Location, Location.GetType());
        }

        /// <summary>
        /// Returns only the located message, so the stack trace and inner exception are left out of
        /// ToString.
        /// </summary>
        public override string ToString() => MessageWithLocation;
    }
}
