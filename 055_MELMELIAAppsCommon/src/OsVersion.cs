namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// The Windows version the application runs on. Written from its caller (App.SetApplicationShellId);
    /// the original was not in the source.
    /// </summary>
    internal static class OsVersion
    {
        /// <summary>Windows 7 is NT 6.1; false on other platforms.</summary>
        public static bool IsWindows7OrGreater =>
            System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version >= new Version(6, 1);
    }
}
