/*
 * Declares a serializable exception type that adds nothing to Exception beyond its three standard
 * constructors.
 */
using System;

namespace MELMELIA.Controls
{
    [Serializable]
    public class PdfNetInitialiseException : Exception
    {
        public PdfNetInitialiseException()
        {
        }

        public PdfNetInitialiseException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Passes the inner exception to the base so the underlying cause stays attached when this
        /// is thrown.
        /// </summary>
        public PdfNetInitialiseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
