/*
 * Holds the plugin's general settings and stores one of them, the ImportFree3DBodies flag of its
 * PCBImportOptions, under the "General" section of an ini file. Saving writes through an options
 * writer for that file in the client's export-preferences folder, then adds the file's path to the
 * caller's list if the file exists. Loading takes the file from the given list by matching file
 * name, or from the export-preferences folder when no list is given, and reads the flag only if
 * its key is present. Migration reads the same flag from a registry subkey of a previous version.
 * Reset and copy pass straight through to PCBImportOptions.
 */
using CSharpPlugin.Utils;
using Microsoft.Win32;
using System;
using System.IO;
using VFS = RT_ClientServerInterface;
using PUB = RT_CommonInterfaces;
using RT_MBA.GeneralConfiguration;

namespace CSharpPlugin
{
    public class GeneralConfiguration : IMBA_GeneralConfiguration, VFS.IOptionsFormDataManager
    {
        /// <summary>
        /// Used to build the save path and to pick the matching entry, by file name alone, from the
        /// list passed to LoadSettingsFromFiles.
        /// </summary>
        private static string fileName = "MultiboardAssembly.ini";
        private static string sectionName = "General";
        /// <summary>
        /// Serves as the key name both in the ini section and as the registry value name during
        /// migration.
        /// </summary>
        private static string optionImportFree3DBodies="ImportFree3DBodies";

        private DocumentViewInstance documentViewInstance;

        public PCBImportOptions PCBImportOptions { get; set; }

        public GeneralConfiguration(DocumentViewInstance documentViewInstance)
        {
            this.documentViewInstance = documentViewInstance;

            this.PCBImportOptions = new PCBImportOptions(documentViewInstance);
        }

        /// <summary>
        /// Copies only the import options; this instance keeps its own documentViewInstance.
        /// </summary>
        public void CopyFrom(GeneralConfiguration other)
        {
            this.PCBImportOptions.CopyFrom(other.PCBImportOptions);
        }

        void IMBA_GeneralConfiguration.ResetToDefaults()
        {
            this.PCBImportOptions.ResetToDefaults();
        }

        IMBA_PCBImportOptions IMBA_GeneralConfiguration.GetState_PCBImportOptions()
        {
            return this.PCBImportOptions;
        }

        VFS.IOptionsFormDataManager IMBA_GeneralConfiguration.GetState_OptionsFormDataManager()
        {
            return this;
        }

        #region IOptionsFormDataManager implementation

        /// <summary>
        /// A null writer means nothing is written, but a file left by an earlier save is still
        /// reported in the list below.
        /// </summary>
        void VFS.IOptionsFormDataManager.SaveSettingsToFiles(PUB.IStrings argSettingsFiles)
        {
            string filePath = GetIniFileName();

            VFS.IOptionsWriter optionsWriter = DXP.GlobalVars.Client.GetOptionsManager().GetOptionsWriter_ForIniFile(filePath);

            if (optionsWriter != null)
            {
                WriteOptions(optionsWriter);
            }

            // The path is added only when the file exists, so the caller's list never receives a
            // path to a missing file.
            if (argSettingsFiles != null && File.Exists(filePath))
            {
                argSettingsFiles.Add(filePath);
            }
        }

        void VFS.IOptionsFormDataManager.LoadSettingsFromFiles(PUB.IStrings argSettingsFiles, string argDocumentsInstallPath)
        {
            // If a list is given but holds no matching name, filePath stays empty, File.Exists
            // returns false and nothing is loaded; the export-preferences folder is not tried in
            // that case.
            string filePath = string.Empty;

            if (argSettingsFiles != null)
            {
                for (int i = 0; i < argSettingsFiles.GetCount(); i++)
                {
                    string s = argSettingsFiles.GetItem(i);
                    // Only the file name part is compared, so a match is found whatever directory
                    // the entry points to.
                    if (Path.GetFileName(s).SameText(fileName))
                    {
                        filePath = s;
                        break;
                    }
                }
            }
            else
            {
                filePath = GetIniFileName();
            }

            if (File.Exists(filePath))
            {
                VFS.IOptionsReader optionsReader = DXP.GlobalVars.Client.GetOptionsManager().GetOptionsReader_FromIniFile(filePath);

                if (optionsReader != null)
                {
                    ReadOptions(optionsReader);
                }
            }
        }

        void VFS.IOptionsFormDataManager.LoadSettingsFromPreviousVersion(int argPreviousVersionIndex)
        {
            string value = DXP.GlobalVars.Client.GetClientAPI().GetPrevSettings_SpecialKey_SoftwareMelnotroAppDXP(argPreviousVersionIndex);

            // A null or empty result means there is no earlier version to migrate from, so the
            // current values stay.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            // For a base key "X", the opened subkey is "X\Preferences\MultiBoardAssembly\General".
            value += "\\Preferences\\MultiBoardAssembly" + "\\" + sectionName;

            // OpenSubKey returns null when the subkey is absent; the using block disposes the key
            // once it has been read.
            using (RegistryKey melnotroDxpPrefsMasterKey = Registry.CurrentUser.OpenSubKey(value))
            {
                if (melnotroDxpPrefsMasterKey == null)
                {
                    return;
                }

                object objRegistryValue;
                bool value1;

                objRegistryValue = melnotroDxpPrefsMasterKey.GetValue(optionImportFree3DBodies);
                // A missing registry value yields true, the same fallback that ReadOptions uses.
                value1 = ReadRegistryValueAsBool(objRegistryValue, true);
                ((IMBA_PCBImportOptions)this.PCBImportOptions).SetState_ImportFree3DBodies(value1);
            }
        }

        /// <summary>
        /// Converts a raw registry value: null gives the default, a bool is returned as is, an
        /// Int32 is true only when it equals 1 (so 0 or 2 give false), a string is true for "1" or
        /// "true" in any case and false otherwise, and any other type gives the default.
        /// </summary>
        private bool ReadRegistryValueAsBool(object registryValue, bool defaultValue)
        {
            if (registryValue == null)
            {
                return defaultValue;
            }
            else if (registryValue is bool)
            {
                return (bool)registryValue;
            }
            else if (registryValue is Int32)
            {
                return ((Int32)registryValue) == 1;
            }
            else if (registryValue is string)
            {
                return ((string)registryValue) == "1" || ((string)registryValue).ToLower() == "true";
            }
            else
            {
                return defaultValue;
            }
        }

        void VFS.IOptionsFormDataManager.LoadSettingsFromPreR10DXPPrefs(string argRegistryPath, string argExtractedPath)
        {
        }

        #endregion IOptionsFormDataManager implementation

        #region Workspace(CSharpDXP) Options Write/Read

        /// <summary>
        /// Writes just the ImportFree3DBodies flag; the other import options are not stored in the
        /// ini file.
        /// </summary>
        public void WriteOptions(VFS.IOptionsWriter optionsWriter)
        {
            optionsWriter.WriteBoolean(sectionName, optionImportFree3DBodies, this.PCBImportOptions.ImportFree3DBodies);
        }

        public void ReadOptions(VFS.IOptionsReader optionsReader)
        {
            // When the key is absent, the current value is kept rather than being reset to its
            // default.
            if (!optionsReader.ValueExists(sectionName, optionImportFree3DBodies))
            {
                return;
            }

            bool value;

            value = optionsReader.ReadBoolean(sectionName, optionImportFree3DBodies, true);
            ((IMBA_PCBImportOptions)this.PCBImportOptions).SetState_ImportFree3DBodies(value);
        }

        private string GetIniFileName()
        {
            // The file always sits directly in the client's export-preferences folder, named by
            // fileName.
            string filePath = Path.Combine(DXP.GlobalVars.Client.GetClientAPI().SpecialFolder_ExportPreferences(), fileName);

            return filePath;
        }

        #endregion Workspace(CSharpDXP) Options Write/Read
    }
}
