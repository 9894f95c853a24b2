/*
 * Defines the exception for failures while loading an ODB job, offering the usual constructors so
 * callers can supply a message, wrap an inner exception, or deserialize it.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.Controls.PCBInvestigator
{
    [Serializable]
    public class LoadODBJobException : Exception
    {
        public LoadODBJobException()
        {

        }

        public LoadODBJobException(string message)
            : base(message)
        {
        }

        public LoadODBJobException(string message, Exception inner)
            : base(message, inner)
        {
        }


        /// <summary>
        /// Serialization constructor, used by the Serializable attribute's deserialization to
        /// rebuild the exception from stored data.
        /// </summary>
        protected LoadODBJobException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
