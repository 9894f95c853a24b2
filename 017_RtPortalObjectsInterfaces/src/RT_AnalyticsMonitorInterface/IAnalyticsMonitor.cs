using System;
using System.Runtime.InteropServices;

// Host types of RT_AnalyticsMonitorInterface that the parts refer to; members are those the code calls.
namespace RT_AnalyticsMonitorInterface
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAnalyticsMonitor
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetEnabled();
        void TrackFeature([MarshalAs(UnmanagedType.BStr)] string argMonitorScopeLibraryMigration, [MarshalAs(UnmanagedType.BStr)] string argSuffix);
        void TrackFeatureBoolean([MarshalAs(UnmanagedType.BStr)] string argScope, [MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void TrackFeatureCancel([MarshalAs(UnmanagedType.BStr)] string argMonitorScopeLibraryMigration, [MarshalAs(UnmanagedType.BStr)] string argName);
        void TrackFeatureStart([MarshalAs(UnmanagedType.BStr)] string argMonitorScopeLibraryMigration, [MarshalAs(UnmanagedType.BStr)] string argName);
        void TrackFeatureStop([MarshalAs(UnmanagedType.BStr)] string argMonitorScopeLibraryMigration, [MarshalAs(UnmanagedType.BStr)] string argName);
        void TrackFeatureValue([MarshalAs(UnmanagedType.BStr)] string argMonitorScopeLibraryMigration, [MarshalAs(UnmanagedType.BStr)] string argName, int argValue);
    }
}
