/*
 * Exception type for the layout viewer with the standard constructors, including the protected
 * serialisation constructor used when a [Serializable] exception is rebuilt from
 * SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Serializable]
    class LayoutViewerException : Exception
    {
        public LayoutViewerException()
        {
        }

        public LayoutViewerException(string message) : base(message)
        {
        }

        public LayoutViewerException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected LayoutViewerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
