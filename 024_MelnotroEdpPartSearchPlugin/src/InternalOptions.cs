using System;
using Melnotro.Edp.PartSearch.Interfaces;

namespace Melnotro.Edp.PartSearch.Plugin
{
    /// <summary>
    /// Internal options for all part search related components.
    /// </summary>
    public class InternalOptions : IInternalOptions
    {
        /// <summary>
        /// The options manager is fetched from the client on every access rather than held, so each
        /// read goes to the host's current options.
        /// </summary>
        private static RT_ClientServerInterface.IInternalOptions Manager => DXP.GlobalVars.Client.GetInternalOptions();

        public InternalOptions()
        {
            // The option is read on first access to IsPerformanceMetricsEnabled, not when the
            // object is built.
            isPerformanceMetricsEnabled = new Lazy<bool>(GetPerformanceMetricsEnabled);
        }

        /// <summary>
        /// Indicates whether part search performance diagnostic logging is enabled.
        /// </summary>
        public bool IsPerformanceMetricsEnabled => isPerformanceMetricsEnabled.Value;

        // this value is cached so the option is read only once
        private readonly Lazy<bool> isPerformanceMetricsEnabled;

        private const string PerformanceMetricsOptionName = "ComponentPartSearch.PerformanceMetrics";

        private static bool GetPerformanceMetricsEnabled()
        {
            // A missing option counts as disabled; ReadBoolean is only reached once OptionExists
            // has returned true.
            return Manager.OptionExists(PerformanceMetricsOptionName) && Manager.ReadBoolean(PerformanceMetricsOptionName);
        }
    }
}
