using System;
using System.Runtime.InteropServices;

// Host types of RT_LoggerInterfaces that the parts refer to; members are those the code calls.
namespace RT_LoggerInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILogManager
    {
        RT_LoggerInterfaces.ILogger CreateLogger([MarshalAs(UnmanagedType.BStr)] string argValue0);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILogger
    {
        void Debug([MarshalAs(UnmanagedType.BStr)] string argMessage);
        void Error([MarshalAs(UnmanagedType.BStr)] string argMessage);
        void Fatal([MarshalAs(UnmanagedType.BStr)] string argMessage);
        void Info([MarshalAs(UnmanagedType.BStr)] string argMessage);
        void Trace([MarshalAs(UnmanagedType.BStr)] string argMessage);
        void Warn([MarshalAs(UnmanagedType.BStr)] string argMessage);
    }
}
