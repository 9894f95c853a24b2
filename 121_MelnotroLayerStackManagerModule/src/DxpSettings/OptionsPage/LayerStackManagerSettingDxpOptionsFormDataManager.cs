/*
 * Connects the host options dialog to the layer stack settings by copying each configured section
 * between the registry, an exported preferences INI file and an older installation's registry.
 * Export reads the registry and writes the INI file, while import does the reverse; both use
 * DxpSettingsStorage instances built with opposite read and write stores. For each section id, a
 * section found in the source is written to the target, and a missing one is erased from the
 * target, so the target ends up mirroring the source. Pending changes are committed before export,
 * and the data source is invalidated after import so that it reloads what was written.
 */
using System;
using RT_CommonInterfaces;
using RT_ClientServerInterface;
using DXP;
using Melnotro.Infrastructure.Settings;

namespace Melnotro.LayerStackManager.Module.DxpSettings.OptionsPage
{
    public class LayerStackManagerSettingDxpOptionsFormDataManager : IOptionsFormDataManager
    {
        /// <summary>
        /// Used both as the options page name and as the server module name under which registry
        /// settings are stored.
        /// </summary>
        private readonly String settingsName;
        private readonly SettingsSectionId[] settingsIds;
        private readonly IOptionsManager optionsManager;
        private readonly ISettingsDataSource settingsDataSource;

        public LayerStackManagerSettingDxpOptionsFormDataManager(string settingsName, SettingsSectionId[] settingsIds, IOptionsManager optionsManager, ISettingsDataSource settingsDataSource)
        {
            this.settingsName = settingsName;
            this.settingsIds = settingsIds;
            this.optionsManager = optionsManager;
            this.settingsDataSource = settingsDataSource;
        }
        
        public void SaveSettingsToFiles(IStrings argSettingsFiles)
        {
            // Commits in-memory changes first so that the registry read below already holds the
            // current values.
            this.settingsDataSource.CommitChanges();

            UpdateComponentSettings(argSettingsFiles, DxpSettingsStorage.StorageType.Registry, DxpSettingsStorage.StorageType.PreferencesIniFile);
        }

        public void LoadSettingsFromFiles(IStrings argSettingsFiles, string argDocumentsInstallPath)
        {
            UpdateComponentSettings(argSettingsFiles, DxpSettingsStorage.StorageType.PreferencesIniFile, DxpSettingsStorage.StorageType.Registry);

            // Invalidated only after the registry has been rewritten, so the next read picks up
            // the imported values.
            this.settingsDataSource.Invalidate();
         }

        public void LoadSettingsFromPreviousVersion(int argPreviousVersionIndex)
        {
            CopyLayerStackManagerUiSettingsFromPreviousVersion(argPreviousVersionIndex);
        }

        private void CopyLayerStackManagerUiSettingsFromPreviousVersion(int argPreviousVersionIndex)
        {
            // Registry key of the older installation selected by the index, which the storage
            // reads from as its settings path.
            string s = DXP.GlobalVars.ClientApi.GetPrevSettings_SpecialKey_SoftwareMelnotroAppDXP(argPreviousVersionIndex);

            var settingsStorage = new DxpSettingsStorage(this.optionsManager, settingsName, s, DxpSettingsStorage.StorageType.RegistryPreviousVersion, DxpSettingsStorage.StorageType.Registry);

            UpdateComponentsSettings(settingsStorage);
        }

        public void LoadSettingsFromPreR10DXPPrefs(string argRegistryPath, string argExtractedPath)
        {
        }

        public string GetPageName()
        {
            return this.settingsName;
        }

        private void UpdateComponentSettings(IStrings argSettingsFiles, DxpSettingsStorage.StorageType readStorageType, DxpSettingsStorage.StorageType writeStorageType)
        {
            // The INI file name is the settings name plus .ini in the host's export preferences
            // folder. The path is added to the host's list so the host knows this file belongs to
            // the export or import.
            string path = DXP.GlobalVars.ClientApi.SpecialFolder_ExportPreferences() + settingsName + ".ini";
            argSettingsFiles.Add(path);

            var settingsStorage = new DxpSettingsStorage(optionsManager, settingsName, path, readStorageType, writeStorageType);

            UpdateComponentsSettings(settingsStorage);
        }

        /// <summary>
        /// Section ids with nothing stored in the source, including reads that failed and returned
        /// null, are removed from the target rather than left with stale values.
        /// </summary>
        private void UpdateComponentsSettings(ISettingsStorageService settingsStorage)
        {
            foreach (var id in this.settingsIds)
            {
                var section = settingsStorage.GetSection(id);

                if (section?.Data == null)
                {
                    settingsStorage.RemoveSection(id);
                }
                else
                {
                    settingsStorage.UpdateSection(section);
                }
            }
        }

    }
}
