using System;
using System.Runtime.Serialization;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Thrown when a hardware acquisition fails
    /// </summary>
    [Serializable]
    public class HardwareAcquisitionException : Exception
    {
        /// <summary>
        /// Create a new HardwareAcquisitionException
        /// </summary>
        public HardwareAcquisitionException() : base() { }

        /// <summary>
        /// Create a new HardwareAcquisitionException
        /// </summary>
        /// <param name="message">The error message</param>
        public HardwareAcquisitionException(string message) : base(message) { }

        /// <summary>
        /// Create a new HardwareAcquisitionException
        /// </summary>
        /// <param name="message">The error message</param>
        /// <param name="inner">The encaupsulated exception</param>
        public HardwareAcquisitionException(string message, System.Exception inner) : base(message, inner) { }

        /// <summary>
        /// Deserialisation
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialised object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected HardwareAcquisitionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
