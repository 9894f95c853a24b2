using System;

namespace MELMELIA.Common
{
    public class AppDomainCreatedEventArgs : EventArgs
    {
        public AppDomainCreatedEventArgs(AppDomain appDomain)
        {
            AppDomain = appDomain;
        }

        public AppDomain AppDomain { get; }
    }

    /// <summary>
    /// Start-up and tidy-up notifications of the MELMELIA system, and set-up of new application
    /// domains so that they share this domain's state.
    /// </summary>
    public static class Initialisation
    {
        /// <summary>The system has been initialised (<see cref="Melmelia.SystemInit"/>).</summary>
        public static bool Initialised { get; internal set; }

        /// <summary>Raised when the system tidies up, so that services can reset themselves.</summary>
        public static event EventHandler OnTidy;

        /// <summary>Raised in this domain for every domain created by <see cref="OnAppDomainCreated"/>.</summary>
        public static event EventHandler<AppDomainCreatedEventArgs> AppDomainCreated;

        public static void FireOnTidy()
        {
            OnTidy?.Invoke(null, EventArgs.Empty);
        }

        public static void OnAppDomainCreated(AppDomain domain)
        {
            AppDomainCreated?.Invoke(null, new AppDomainCreatedEventArgs(domain));
        }

        /// <summary>Per-domain start-up, run inside a newly created domain.</summary>
        public static void InitialiseAppDomain()
        {
            EnvVars.Initialise();
            Initialised = true;
        }
    }
}
