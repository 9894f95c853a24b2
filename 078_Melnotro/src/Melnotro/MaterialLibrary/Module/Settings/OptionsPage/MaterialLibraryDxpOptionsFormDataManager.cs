/*
 * Copies the module's listed settings sections between stores when the host saves, loads or
 * upgrades preferences. Saving commits pending changes in the settings data source, then copies
 * registry values into the ini file. Loading copies the ini file into the registry and then
 * invalidates the data source. Upgrading first imports the previous version's user library from
 * its application data folder, then copies UI settings from the previous version's registry path.
 * Every copy runs through UpdateComponentsSettings with a DxpSettingsStorage whose read and write
 * targets differ.
 */
using Melnotro.Infrastructure.Settings;
using Melnotro.MaterialLibrary.Component;
using DXP;
using RT_ClientServerInterface;
using RT_CommonInterfaces;
using System;

namespace Melnotro.MaterialLibrary.Module.Settings.OptionsPage
{
    public class MaterialLibraryDxpOptionsFormDataManager : IOptionsFormDataManager
    {
        private readonly string settingsName;
        private readonly SettingsSectionId[] settingsIds;
        private readonly IOptionsManager optionsManager;
        private readonly ISettingsDataSource settingsDataSource;
        private readonly IMaterialLibraryComponent materialLibraryComponent;

        public MaterialLibraryDxpOptionsFormDataManager(string settingsName, 
                                SettingsSectionId[] settingsIds,
                                IOptionsManager optionsManager,
                                ISettingsDataSource settingsDataSource,
                                IMaterialLibraryComponent materialLibraryComponent)
        {
            this.settingsName = settingsName;
            this.settingsIds = settingsIds;
            this.optionsManager = optionsManager;
            this.settingsDataSource = settingsDataSource;
            this.materialLibraryComponent = materialLibraryComponent;
        }

        public void SaveSettingsToFiles(IStrings argSettingsFiles)
        {
            // Commit runs before the copy here, while loading does the reverse, copying first and
            // invalidating after.
            settingsDataSource.CommitChanges();
            UpdateComponentSettings(argSettingsFiles, DxpSettingsStorage.StorageType.Registry, DxpSettingsStorage.StorageType.PreferencesIniFile);
        }

        public void LoadSettingsFromFiles(IStrings argSettingsFiles, string argDocumentsInstallPath)
        {
            UpdateComponentSettings(argSettingsFiles, DxpSettingsStorage.StorageType.PreferencesIniFile, DxpSettingsStorage.StorageType.Registry);
            settingsDataSource.Invalidate();
        }

        public void LoadSettingsFromPreviousVersion(int argPreviousVersionIndex)
        {
            CopyMaterialLibraryDatabaseFromPreviousVersion(argPreviousVersionIndex);
            CopyMaterialLibraryUiSettingsFromPreviousVersion(argPreviousVersionIndex);           
        }

        private void CopyMaterialLibraryUiSettingsFromPreviousVersion(int argPreviousVersionIndex)
        {
            var prevSettingsIniPath = GlobalVars.ClientApi.GetPrevSettings_SpecialKey_SoftwareMelnotroAppDXP(argPreviousVersionIndex);
            var settingsStorage = new DxpSettingsStorage(optionsManager, settingsName, prevSettingsIniPath, DxpSettingsStorage.StorageType.RegistryPreviousVersion, DxpSettingsStorage.StorageType.Registry);
            UpdateComponentsSettings(settingsStorage);
        }

        private void CopyMaterialLibraryDatabaseFromPreviousVersion(int argPreviousVersionIndex)
        {
            // Failures are swallowed so the UI settings copy that follows still runs.
            try
            {
                var prevAppDataFolder = GlobalVars.ClientApi.GetPrevSettings_SpecialFolder_MelnotroApplicationData(argPreviousVersionIndex);
                materialLibraryComponent.ImportUserLibraryFromDirectory(prevAppDataFolder);
            }
            catch(Exception)
            {
                //Nop
            }
        }

        /// <summary>
        /// Does nothing, so no sections are read from this older preferences source.
        /// </summary>
        public void LoadSettingsFromPreR10DXPPrefs(string argRegistryPath, string argExtractedPath)
        {
            
        }

        public string GetPageName()
        {
            return settingsName;
        }

        private void UpdateComponentSettings(IStrings argSettingsFiles, DxpSettingsStorage.StorageType readStorageType, DxpSettingsStorage.StorageType writeStorageType)
        {
            // The export folder string is joined directly to the name, so it must end with a
            // separator; a folder Prefs\ and name N give Prefs\N.ini.
            var settingsIniPath = $"{GlobalVars.ClientApi.SpecialFolder_ExportPreferences()}{settingsName}.ini";
            // The path is added to the host's file list before any copy, whether or not a section
            // is then written.
            argSettingsFiles.Add(settingsIniPath);
            var settingsStorage = new DxpSettingsStorage(optionsManager, settingsName, settingsIniPath, readStorageType, writeStorageType);
            UpdateComponentsSettings(settingsStorage);
        }

        private void UpdateComponentsSettings(ISettingsStorageService settingsStorage)
        {
            foreach(var sectionId in settingsIds)
            {
                var section = settingsStorage.GetSection(sectionId);
                // The target ends up mirroring the source for each listed id: a missing or
                // unreadable section, which GetSection reports as null, is removed from the
                // target, otherwise it is written there.
                if(section?.Data == null)
                {
                    settingsStorage.RemoveSection(sectionId);
                }
                else
                {
                    settingsStorage.UpdateSection(section);
                }
            }
        }
    }
}
