using System;

namespace MELMELIA.Hwif
{
    /// <summary>An XJLink was plugged, unplugged or changed.</summary>
    public class XJLinkEventArgs : EventArgs
    {
        public XJLinkEventArgs(IXJLink link)
        {
            Link = link;
            SerialNumber = link?.SerialNumber ?? 0;
        }

        public IXJLink Link { get; }
        public uint SerialNumber { get; }
    }

    /// <summary>An error reported by the hardware outside any call (e.g. by a queued scan).</summary>
    public class AsyncHardwareErrorEventArgs : EventArgs
    {
        public AsyncHardwareErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public class WarningEventArgs : EventArgs
    {
        public WarningEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    /// <summary>The levels of the XJLink's pins changed: bit n is pin n+1.</summary>
    public class PinValueChangedEventArgs : EventArgs
    {
        public PinValueChangedEventArgs(uint port)
        {
            Port = port;
        }

        public uint Port { get; }
    }

    /// <summary>A scan completed: its data and how it went.</summary>
    public class ScanEventArgs : EventArgs
    {
        public ScanEventArgs(DataSet dataSet, ErrorCode status)
        {
            DataSet = dataSet;
            Status = status;
        }

        public DataSet DataSet { get; }
        public DataSet Data => DataSet;
        public ErrorCode Status { get; }

        /// <summary>Set by the handler to keep the data set after the call.</summary>
        public bool KeepDataSet { get; set; }
    }
}
