/*
 * Defines a serializable library exception with the usual constructor set, so it can be thrown
 * with or without a message and an inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.BsdlLibrary
{
    [Serializable]
    public class BsdlDeviceExistsException : BsdlLibraryException
    {
        public BsdlDeviceExistsException()
        {
        }

        public BsdlDeviceExistsException(string message) : base(message)
        {
        }

        public BsdlDeviceExistsException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when rebuilding the exception from serialized data; it only forwards to the base
        /// class.
        /// </summary>
        protected BsdlDeviceExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
