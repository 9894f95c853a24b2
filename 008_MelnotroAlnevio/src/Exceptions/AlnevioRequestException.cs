/*
 * Exception that carries the service's ErrorInfo and takes its message from ErrorInfo.Message. The
 * serialization constructor and GetObjectData store and restore ErrorInfo under the same key.
 */
using Melnotro.Alnevio.Dto;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melnotro.Alnevio.Exceptions
{
    [Serializable]
    public class AlnevioRequestException : Exception
    {
        public ErrorInfo ErrorInfo { get; }

        /// <summary>
        /// errorInfo must not be null, because base(errorInfo.Message) dereferences it before the
        /// constructor body runs.
        /// </summary>
        public AlnevioRequestException(ErrorInfo errorInfo)
            : base(errorInfo.Message)
        {
            ErrorInfo = errorInfo;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected AlnevioRequestException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the "ErrorInfo" key that GetObjectData writes, so the two key strings must
            // stay identical.
            ErrorInfo = (ErrorInfo)info.GetValue("ErrorInfo", typeof(ErrorInfo));
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
            info.AddValue("ErrorInfo", ErrorInfo);
            base.GetObjectData(info, context);
        }
    }
}
