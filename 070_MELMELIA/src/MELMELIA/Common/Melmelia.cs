using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace MELMELIA.Common
{
    /// <summary>Process-wide entry points of the MELMELIA system.</summary>
    public static class Melmelia
    {
        /// <summary>Folder holding the MELMELIA binaries (this assembly's folder).</summary>
        public static string BinDir => Path.GetDirectoryName(typeof(Melmelia).Assembly.Location);

        /// <summary>Running inside a forms designer rather than an application.</summary>
        public static bool InDesignMode =>
            LicenseManager.UsageMode == LicenseUsageMode.Designtime ||
            string.Equals(Process.GetCurrentProcess().ProcessName, "devenv", StringComparison.OrdinalIgnoreCase);

        public static bool SystemInitialised => Initialisation.Initialised;

        /// <summary>
        /// Initialises the native system and this domain's output; disposing the result tidies up.
        /// </summary>
        public static IDisposable SystemInit()
        {
            if (Module1.IsSystemInitialised() == 0)
                Module1.SystemInit();
            Module1.UserTextPerAppDomainStartup();
            Initialisation.InitialiseAppDomain();
            return new Tidy();
        }

        public static void SystemExit(int exitCode)
        {
            Module1.SystemExit(exitCode);
        }

        private sealed class Tidy : IDisposable
        {
            private bool m_disposed;

            public void Dispose()
            {
                if (m_disposed)
                    return;
                m_disposed = true;
                Module1.SystemTidy();
                Initialisation.Initialised = false;
            }
        }
    }
}
