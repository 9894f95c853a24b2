/*
 * Defines a serializable library exception with the usual constructor set: none, a message, or a
 * message with an inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.BsdlLibrary
{
    [Serializable]
    public class BsdlFileNotFoundException : BsdlLibraryException
    {
        public BsdlFileNotFoundException()
        {
        }

        public BsdlFileNotFoundException(string message) : base(message)
        {
        }

        public BsdlFileNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
        
        /// <summary>
        /// Used when rebuilding the exception from serialized data; it only forwards to the base
        /// class.
        /// </summary>
        protected BsdlFileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
