/*
 * Exposes feature switches and a thread count read from the client's internal options store, each
 * read at most once per instance, on first access, through a Lazy value. Every reader checks
 * OptionExists first and falls back to a hard-coded default when the option is absent: true for
 * legacy libraries, background caching, auto search and generic components, false for legacy AFS
 * filters, performance metrics and in-grid filtering, and 4 caching threads. IsOnlyManagedSources
 * is the exception: a plain settable property that no option backs.
 */
using System;
using Melnotro.Edp.ComponentSearch.Interfaces;
using DXP;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    internal sealed class InternalOptions : IInternalOptions
    {
        private const string UnmanagedLibrariesOptionName = "Legacy.UnManagedLibraries";
        private const string LegacyAfsFiltersOptionName = "ComponentSearch.LegacyAFS.Filters";
        private const string BackgroundCachingEnabledOptionName = "ComponentSearch.BackgroundCaching";
        private const string BackgroundCachingThreadsOptionName = "ComponentSearch.BackgroundCaching.Threads";
        private const string PerformanceMetricsOptionName = "ComponentPartSearch.PerformanceMetrics";
        private const string IngridFilteringOptionName = "ComponentSearch.InGridFiltering";
        private const string AutoSearchOptionName = "ComponentSearch.AutoSearch";
        private const string GenericComponentsLogicEnabledOptionName = "ComponentSearch.GenericComponents";

        /// <summary>
        /// Each Lazy uses the default thread-safe mode, so its reader runs once even under
        /// concurrent first access; if the reader throws, that exception is cached and rethrown on
        /// every later access to the property.
        /// </summary>
        private readonly Lazy<bool> isLegacyLibrarySupported;
        private readonly Lazy<bool> isLegacyAfsFiltersSupported;
        private readonly Lazy<bool> isBackgroundCachingEnabled;
        private readonly Lazy<int> backgroundCachingThreads;
        private readonly Lazy<bool> isPerformanceMetricsEnabled;
        private readonly Lazy<bool> isUnmanagedComponentsInGridFilteringEnabled;
        private readonly Lazy<bool> isAutoSearchEnabled;
        private readonly Lazy<bool> isGenericComponentsLogicEnabled;

        /// <summary>
        /// Fetched from the client on each access rather than stored, so each reader asks the
        /// client for the options object twice, once for OptionExists and once for the read.
        /// </summary>
        private static RT_ClientServerInterface.IInternalOptions Manager
        {
            get { return GlobalVars.Client.GetInternalOptions(); }
        }

        private static bool GetIsLegacyLibrarySupported()
        {
            // An absent option means legacy libraries are supported; only an explicitly stored
            // false turns them off.
            if (!Manager.OptionExists(UnmanagedLibrariesOptionName))
            {
                return true;
            }

            return Manager.ReadBoolean(UnmanagedLibrariesOptionName);
        }

        private static bool GetLegacyAfsFiltersSupported()
        {
            // Unlike legacy libraries, absence here means unsupported, so the option must be
            // present and true to enable it.
            if (!Manager.OptionExists(LegacyAfsFiltersOptionName))
            {
                return false;
            }

            return Manager.ReadBoolean(LegacyAfsFiltersOptionName);
        }

        private static bool GetBackgroundCachingEnabled()
        {
            if (!Manager.OptionExists(BackgroundCachingEnabledOptionName))
            {
                return true;
            }

            return Manager.ReadBoolean(BackgroundCachingEnabledOptionName);
        }

        private static int GetBackgroundCachingThreads()
        {
            if (!Manager.OptionExists(BackgroundCachingThreadsOptionName))
            {
                // Only an absent option gives 4; a stored integer is returned without range
                // checks, so a stored 0 or negative count reaches callers unchanged.
                return 4;
            }

            return Manager.ReadInteger(BackgroundCachingThreadsOptionName);
        }
        
        private static bool GetPerformanceMetricsEnabled()
        {
            if (!Manager.OptionExists(PerformanceMetricsOptionName))
            {
                return false;
            }

            return Manager.ReadBoolean(PerformanceMetricsOptionName);
        }

        private static bool GetIsUnmanagedComponentsInGridFilteringEnabled()
        {
            if (!Manager.OptionExists(IngridFilteringOptionName))
            {
                return false;
            }

            return Manager.ReadBoolean(IngridFilteringOptionName);
        }

        private static bool GetIsAutoSearchEnabled()
        {
            if (!Manager.OptionExists(AutoSearchOptionName))
            {
                return true;
            }

            return Manager.ReadBoolean(AutoSearchOptionName);
        }

        private static bool GetIsGenericComponentsLogicEnabled()
        {
            if (!Manager.OptionExists(GenericComponentsLogicEnabledOptionName))
            {
                return true;
            }

            return Manager.ReadBoolean(GenericComponentsLogicEnabledOptionName);
        }

        /// <summary>
        /// Only the Lazy wrappers are created here; no option is read until a property is first
        /// used, so the constructor itself never calls GlobalVars.Client.
        /// </summary>
        public InternalOptions()
        {
            isLegacyLibrarySupported = new Lazy<bool>(GetIsLegacyLibrarySupported);
            isLegacyAfsFiltersSupported = new Lazy<bool>(GetLegacyAfsFiltersSupported);
            isBackgroundCachingEnabled = new Lazy<bool>(GetBackgroundCachingEnabled);
            backgroundCachingThreads = new Lazy<int>(GetBackgroundCachingThreads);
            isPerformanceMetricsEnabled = new Lazy<bool>(GetPerformanceMetricsEnabled);
            isUnmanagedComponentsInGridFilteringEnabled = new Lazy<bool>(GetIsUnmanagedComponentsInGridFilteringEnabled);
            isAutoSearchEnabled = new Lazy<bool>(GetIsAutoSearchEnabled);
            isGenericComponentsLogicEnabled = new Lazy<bool>(GetIsGenericComponentsLogicEnabled);
        }

        public bool IsLegacyLibrarySupported
        {
            get { return isLegacyLibrarySupported.Value; }
        }

        public bool IsLegacyAfsFiltersSupported
        {
            get { return isLegacyAfsFiltersSupported.Value; }
        }

        /// <summary>
        /// Not read from or written to the options store; it holds whatever a caller last set,
        /// false by default.
        /// </summary>
        public bool IsOnlyManagedSources { get; set; }

        public bool IsBackgroundCachingEnabled
        {
            get { return isBackgroundCachingEnabled.Value; }
        }

        public int BackgroundCachingThreads
        {
            get { return backgroundCachingThreads.Value; }
        }

        public bool IsPerformanceMetricsEnabled
        {
            get { return isPerformanceMetricsEnabled.Value; }
        }

        public bool IsUnmanagedComponentsInGridFilteringEnabled
        {
            get { return isUnmanagedComponentsInGridFilteringEnabled.Value; }
        }

        public bool IsAutoSearchEnabled
        {
            get { return isAutoSearchEnabled.Value; }
        }

        public bool IsGenericComponentsLogicEnabled
        {
            get { return isGenericComponentsLogicEnabled.Value; }
        }
    }
}
