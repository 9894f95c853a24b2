using System;
using System.Globalization;
using System.Runtime.Serialization;
using MELMELIA.Common;

namespace MELMELIA.Hwif
{
    /// <summary>A failure of the XJLink or of the JTAG chain behind it.</summary>
    [Serializable]
    public class HardwareException : Exception
    {
        public HardwareException()
        {
        }

        public HardwareException(string message)
            : base(message)
        {
        }

        public HardwareException(string format, params object[] args)
            : base(string.Format(CultureInfo.CurrentCulture, format, args))
        {
        }

        public HardwareException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected HardwareException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>Data shifted through the chain did not come out where it should: the chain is broken.</summary>
    [Serializable]
    public class BrokenChainException : HardwareException
    {
        public BrokenChainException() { }
        public BrokenChainException(string message) : base(message) { }
        public BrokenChainException(string message, Exception inner) : base(message, inner) { }
        protected BrokenChainException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>No licence for the module: neither the XJLink nor a licence server grants it.</summary>
    [Serializable]
    public class LicensingException : HardwareException
    {
        public LicensingException() { }
        public LicensingException(string message) : base(message) { }
        public LicensingException(string message, Exception inner) : base(message, inner) { }
        protected LicensingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class HardwareTimeoutException : HardwareException
    {
        public HardwareTimeoutException() { }
        public HardwareTimeoutException(string message) : base(message) { }
        public HardwareTimeoutException(string message, Exception inner) : base(message, inner) { }
        protected HardwareTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>A pin map the XJLink cannot use.</summary>
    [Serializable]
    public class PinMapException : HardwareException
    {
        public PinMapException() { }
        public PinMapException(string message) : base(message) { }
        public PinMapException(string message, Exception inner) : base(message, inner) { }
        protected PinMapException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The test-reset sequence failed.</summary>
    [Serializable]
    public class TrstFailedException : HardwareException
    {
        public TrstFailedException() { }
        public TrstFailedException(string message) : base(message) { }
        public TrstFailedException(string message, Exception inner) : base(message, inner) { }
        protected TrstFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The test-reset sequence was stopped, by an abort or by the code it runs.</summary>
    [Serializable]
    public class TrstAbortException : HardwareException
    {
        public TrstAbortException() { }
        public TrstAbortException(string message) : base(message) { }
        public TrstAbortException(string message, Exception inner) : base(message, inner) { }

        public TrstAbortException(FileLocation location, string message, Exception inner)
            : base(location.IsEmpty ? message : $"{location}: {message}", inner)
        {
            Location = location;
            m_bareMessage = message;
        }

        private readonly string m_bareMessage;

        /// <summary>The message without the source location in front.</summary>
        public string BareMessage => m_bareMessage ?? Message;

        protected TrstAbortException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public FileLocation Location { get; }
    }

    /// <summary>The XJLink cannot do what is asked (e.g. an XJLink1 where an XJLink2 is needed).</summary>
    [Serializable]
    public class XJLinkIncompatibleException : HardwareException
    {
        public XJLinkIncompatibleException() { }
        public XJLinkIncompatibleException(string message) : base(message) { }
        public XJLinkIncompatibleException(string message, Exception inner) : base(message, inner) { }
        protected XJLinkIncompatibleException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
