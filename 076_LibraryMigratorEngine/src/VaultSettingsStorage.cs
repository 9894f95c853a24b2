using System.Collections.Generic;
using System.Linq;
using Rt_EDMS;
using Utils = LibraryMigrator.Contracts.Utils;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Helpers;

using DXP;
using Melnotro.Dxp.Classes;

namespace LibraryMigrator.Engine
{
    /// <summary>
    /// Saving and loading of persistent storage values in the vault during server import process.
    /// As the change of settings programmatically requires administrators rights,
    /// its processing is hidden from interface interaction.
    /// Thus all threads on a particular computer share the same settings during the runtime.
    /// Each thread loads the settings before its execution and saves them after.
    /// This is done in order to correctly process set of libraries simultaneously
    /// by remote thin clients or by various vault services.
    /// The class works only for enterprise server, as it requires administrator
    /// rights for settings persistence.
    /// For all other cases it shares the data in the memory and so it works in the fast way.
    /// </summary>
    public class VaultSettingsStorage
    {
        /// <summary>
        /// Library names longer than this are replaced by an MD5 hash of the upper-cased name so
        /// the setting name stays bounded.
        /// </summary>
        private const int MaxLibraryNameLength = 40;

        private const string ParamNameLastLibraryIndex = "LibraryMigratorService.LastLibraryIndex";
        private const string ParamNameLibraryIndex = "LibraryMigratorService.LibraryIndex.{0}";

        private class SettingInfo
        {
            public string Name { get; }
            public int Index { get; }
            public bool IsNew { get; }

            public SettingInfo(string name, int index, bool isNew)
            {
                Name = name;
                Index = index;
                IsNew = isNew;
            }
        }

        /// <summary>
        /// Cache of library index settings; IsNew marks indices created here that have not been
        /// saved yet.
        /// </summary>
        private List<SettingInfo> settingInfoList = new List<SettingInfo>();
        private int baseLastLibraryIndex;
        private IEDMS_SettingsService settingsService;

        /// <summary>
        /// Loads the last library number from vault settings based on enterprise service.
        /// If vault is not enterprise server, loading is not performed.
        /// </summary>
        public void Initialize()
        {
            // Without an enterprise vault settingsService stays null, so load and save become
            // no-ops and indices live only in memory.
            if (ServerHelper.IsEnterpriseVault())
            {
                settingsService = ServerHelper.GetCurrentSettingsService();
                if (settingsService == null)
                {
                    throw new System.Exception("Settings service not available");
                }
            }

            if (settingsService == null)
            {
                return;
            }

            // If the setting is missing or not an integer, the base stays 0, so numbering starts
            // at 1.
            if (settingsService.GetSetting(ParamNameLastLibraryIndex, out string paramValue, out string lastChangedBy) && int.TryParse(paramValue, out int lastLibraryIndex))
            {
                baseLastLibraryIndex = lastLibraryIndex;
            }
        }

        /// <summary>
        /// Searches the corresponding value in the vault or creates and returns the new one.
        /// </summary>
        public int GetLibraryIndex(string libraryName)
        {
            // Null or empty names get -1 and are never cached.
            if (string.IsNullOrEmpty(libraryName))
            {
                return -1;
            }

            // Search in the cache
            SettingInfo existingSettingInfo = FindSettingInfo(libraryName);
            if (existingSettingInfo != null)
            {
                return existingSettingInfo.Index;
            }

            // The value is not cached, create it
            int newSettingInfoIndex = baseLastLibraryIndex;
            if (settingInfoList.Any())
            {
                int maxSettingInfoIndex = settingInfoList.Select(i => i.Index).Max();
                if (maxSettingInfoIndex > newSettingInfoIndex)
                {
                    newSettingInfoIndex = maxSettingInfoIndex;
                }
            }

            newSettingInfoIndex++;

            string newSettingInfoName = FormatParamNameLibraryIndex(libraryName);

            var newSettingInfo = new SettingInfo(newSettingInfoName, newSettingInfoIndex, true);
            settingInfoList.Add(newSettingInfo);

            return newSettingInfoIndex;
        }

        /// <summary>
        /// Removes the setting for the corresponding library from the cached settings.
        /// </summary>
        /// <param name="libraryName">Name of the library to remove.</param>
        public void RemoveLibraryIndex(string libraryName)
        {
            // Removing an entry lets a later GetLibraryIndex assign a fresh index; any stored
            // value is left in the vault.
            if (string.IsNullOrEmpty(libraryName))
            {
                return;
            }

            SettingInfo existingSettingInfo = FindSettingInfo(libraryName);
            if (existingSettingInfo != null)
            {
                settingInfoList.Remove(existingSettingInfo);
            }
        }

        /// <summary>
        /// Saves all the cached settings to the vault using administrator privileges.
        /// </summary>
        public void SaveSettings(List<string> libraryNameList)
        {
            if (settingsService == null || !libraryNameList.Any())
            {
                return;
            }

            // Only new entries for the listed libraries are saved. Entries loaded from the vault
            // are never written back.
            List<string> settingNameList = libraryNameList.Select(i => FormatParamNameLibraryIndex(i)).ToList();

            List<SettingInfo> newSettingInfoList = settingInfoList
                .Where(i => i.IsNew && settingNameList.Exists(j => Utils.IsSameText(j, i.Name)))
                .ToList();

            if (!newSettingInfoList.Any())
            {
                return;
            }

            IEDMS_DictionaryWideString paramDictionary = ServerHelper.GetEDesignDataServer().CreateDictionaryWideString();
            foreach (SettingInfo newSettingInfo in newSettingInfoList)
            {
                paramDictionary.NewPair(newSettingInfo.Name, newSettingInfo.Index.ToString(), out int n);
            }

            int maxSettingInfoIndex = newSettingInfoList.Select(i => i.Index).Max();
            // The shared last index is written only when it grows, so a lower local value never
            // overwrites it.
            bool isLibraryIndexChanged = maxSettingInfoIndex > baseLastLibraryIndex;
            if (isLibraryIndexChanged)
            {
                paramDictionary.NewPair(ParamNameLastLibraryIndex, maxSettingInfoIndex.ToString(), out int n);
            }

            // The in-memory base advances only after the vault accepts the write. Saved entries
            // keep IsNew, so a later save writes them again.
            if (settingsService.SetSettings(paramDictionary, out _))
            {
                if (isLibraryIndexChanged)
                {
                    baseLastLibraryIndex = maxSettingInfoIndex;
                }
            }
        }

        /// <summary>
        /// Loads the settings from the vault to the cache.
        /// </summary>
        public void LoadSettings(List<string> libraryNameList)
        {
            // Fetches only libraries not yet cached. Values that are not integers are ignored, so
            // those libraries get new indices later.
            if (settingsService == null)
            {
                return;
            }

            var paramNameList = new ADWideStrings();
            foreach (string libraryName in libraryNameList)
            {
                if (string.IsNullOrEmpty(libraryName) || FindSettingInfo(libraryName) != null)
                {
                    continue;
                }

                string paramName = FormatParamNameLibraryIndex(libraryName);
                paramNameList.Add(paramName);
            }

            if (paramNameList.GetCount() == 0)
            {
                return;
            }

            if (settingsService.GetSettings(paramNameList, out IEDMS_DictionaryWideString paramDictionary, out _))
            {
                foreach (IEDMS_PairWideString pair in Extensions.GetEnumerable<IEDMS_PairWideString>(paramDictionary).ToList())
                {
                    if (int.TryParse(pair.GetValue(), out int settingInfoIndex))
                    {
                        var newSettingInfo = new SettingInfo(pair.GetKey(), settingInfoIndex, false);
                        settingInfoList.Add(newSettingInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Lookup is by the formatted setting name, compared case-insensitively, so hashed long
        /// names match too.
        /// </summary>
        private SettingInfo FindSettingInfo(string libraryName)
        {
            string settingName = FormatParamNameLibraryIndex(libraryName);
            return settingInfoList.FirstOrDefault(i => Utils.IsSameText(i.Name, settingName));
        }

        private string FormatParamNameLibraryIndex(string libraryName)
        {
            // Empty names map to an empty setting name, not to a formatted one.
            if (string.IsNullOrEmpty(libraryName))
            {
                return string.Empty;
            }

            string processedLibraryName = libraryName.Length <= MaxLibraryNameLength ? libraryName : DXP.Utils.GetStringMD5Hash(libraryName.ToUpper());
            return string.Format(ParamNameLibraryIndex, processedLibraryName);
        }
    }
}
