/*
 * Builds settings section ids for layer grids, all in the LayerStackManagerUI section, optionally
 * prefixing the grid key with a base path.
 */
using System;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Settings;

namespace Melnotro.LayerStackManager.UI.Services
{
    public class LayerGridSettingsIdProvider : IEntityGridSettingsIdProvider
    {
        public LayerGridSettingsIdProvider(string settingsPathBase = null)
        {
            this.SettingsPathBase = settingsPathBase;
        }

        private string SettingsPathBase { get; }

        public SettingsSectionId GetGridSettingsSectionId(string gridKey, Guid typeId)
        {
            // Without a base path only the grid key is used, and null becomes empty. With base
            // Stackup and key Layers the key is Stackup/Layers.
            if (string.IsNullOrEmpty(SettingsPathBase))
                return new SettingsSectionId("LayerStackManagerUI", gridKey ?? "");

            return new SettingsSectionId("LayerStackManagerUI", SettingsPathBase + "/" + gridKey);
        }
    }
}
