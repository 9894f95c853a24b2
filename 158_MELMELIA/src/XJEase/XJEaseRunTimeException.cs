/*
 * Adds a FileLocation to the exception message. Constructors without a location use
 * FileLocation.Empty, and all constructors chain to the one that stores the location. The location
 * is written and read under the key "Location", so GetObjectData and the serialization constructor
 * must keep the same key.
 */
using System;
using System.Runtime.Serialization;
using MELMELIA.Common;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// Exception type used for functional XJEase exceptions, designed to be translated to a user-friendly message at various points of processing
    /// </summary>
    [Serializable]
    public class XJEaseRuntimeException : XJEaseException
    {
        private readonly FileLocation m_location;

        public FileLocation Location { get { return m_location; } }
        /// <summary>
        /// Reads the message through the base class, bypassing any Message override on this type or
        /// its subclasses.
        /// </summary>
        public string BareMessage { get { return base.Message; } }

        public XJEaseRuntimeException(string message)
            : this(FileLocation.Empty, message)
        {
        }

        public XJEaseRuntimeException(string message, Exception inner)
            : this(FileLocation.Empty, message, inner)
        {

        }

        public XJEaseRuntimeException(FileLocation location, string message)
            : this(location, message, null)
        {
        }

        public XJEaseRuntimeException(FileLocation location, string message, Exception inner)
            : base(message, inner)
        {
            m_location = location;
        }

        protected XJEaseRuntimeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_location = (FileLocation)info.GetValue(nameof(Location), typeof(FileLocation));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Location), this.m_location);
        }
    }
}
