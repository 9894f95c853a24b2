/*
 * Stores settings sections in the host's options store. Reads and writes go to targets chosen
 * separately at construction: the module's current registry options, a previous version's registry
 * path, or a preferences ini file. Each section lives under Components\<component key>\<section
 * key> as four values: Version, the serialization method, Base64 Data and DataType. Because the
 * read and write targets can differ, a caller can copy a section by reading it and writing it
 * back. Every public operation swallows exceptions, so writes and removals then do nothing and
 * reads return null.
 */
using Melnotro.Infrastructure.Settings;
using RT_ClientServerInterface;
using System;
using System.IO;
using System.Text;

namespace Melnotro.MaterialLibrary.Module.Settings
{
    public class DxpSettingsStorage : ISettingsStorageService
    {
        private readonly IOptionsManager optionsManager;
        private readonly string serverModuleName;
        private readonly string settingsPath;
        private readonly StorageType readStorageType;
        private readonly StorageType writeStorageType;

        private const string VersionField = "Version";
        private const string DataField = "Data";
        private const string DataTypeField = "DataType";
        private const string SearializationMethodField = "SerializationType";
        /// <summary>
        /// Maximum characters per Data block when writing to the ini file.
        /// </summary>
        private const int DelphiIniFileSafeBlockSize = 2000;
        
        public enum StorageType
        {
            Registry,
            RegistryPreviousVersion,
            PreferencesIniFile
        }

        private string GetComponentPath(string componentKey)
        {
            return Path.Combine("Components", componentKey);
        }
        
        /// <summary>
        /// Example: component key MaterialLibraryModule with section key /MaterialSelector becomes
        /// Components\MaterialLibraryModule\MaterialSelector.
        /// </summary>
        private string GetSectionPath(SettingsSectionId sectionId)
        {
            var componentPath = GetComponentPath(sectionId.ComponentKey);
            var sectionKey = sectionId.SectionKey.Replace("/", "\\");
            // The leading separator is dropped because Path.Combine treats a rooted second
            // argument as the whole path and would discard the component part.
            if(sectionKey.StartsWith("\\"))
            {
                sectionKey = sectionKey.Remove(0, 1);
            }
            return Path.Combine(componentPath, sectionKey);
        }

        public DxpSettingsStorage(IOptionsManager optionsManager, 
                                    string serverModuleName,
                                    string settingsPath,
                                    StorageType readStorageType, 
                                    StorageType writeStorageType)
        {
            this.optionsManager = optionsManager;
            this.serverModuleName = serverModuleName;
            this.settingsPath = settingsPath;
            this.readStorageType = readStorageType;
            this.writeStorageType = writeStorageType;
        }

        /// <summary>
        /// Ini reads go to the file at settingsPath, previous-version reads go to the module's
        /// options under settingsPath, and current registry reads use an empty path.
        /// </summary>
        private IOptionsReader GetSectionOptionsReader()
        {
            if(readStorageType == StorageType.PreferencesIniFile)
            {
                return optionsManager.GetOptionsReader_FromIniFile(settingsPath);
            }
            else if(readStorageType == StorageType.RegistryPreviousVersion)
            {
                return optionsManager.GetOptionsReader(serverModuleName, settingsPath);
            }
            else
            {
                return optionsManager.GetOptionsReader(serverModuleName, string.Empty);
            }
        }

        /// <summary>
        /// Only the ini type is distinguished here, so RegistryPreviousVersion as a write type
        /// writes to the current module options.
        /// </summary>
        private IOptionsWriter GetOptionsWriter()
        {
            if(writeStorageType == StorageType.PreferencesIniFile)
            {
                return optionsManager.GetOptionsWriter_ForIniFile(settingsPath);
            }
            else
            {
                return optionsManager.GetOptionsWriter(serverModuleName);
            }
        }

        public void UpdateSection(SettingsSectionDto section)
        {
            try
            {
                var optionsWriter = GetOptionsWriter();
                // A null Data makes this throw before anything is written, and the catch then
                // leaves the store unchanged; a failure later on leaves the values already written
                // in place.
                var dataString = Convert.ToBase64String(section.Data);

                var sectionPath = GetSectionPath(section.Id);
                optionsWriter.WriteString(sectionPath, VersionField, section.Version.ToString());
                optionsWriter.WriteString(sectionPath, SearializationMethodField, section.SerializationMethod.ToString());
                WriteIniSafeString(optionsWriter, sectionPath, DataField, dataString);
                optionsWriter.WriteString(sectionPath, DataTypeField, section.DataType);
            }
            catch(Exception)
            {
                // nop
            }
        }

        SettingsSectionDto ISettingsStorageService.GetSection(SettingsSectionId sectionId)
        {
            try
            {
                var optionReader = GetSectionOptionsReader();

                var sectionPath = GetSectionPath(sectionId);
                var dataString = ReadIniSafeString(optionReader, sectionPath, DataField);
                var dataType = optionReader.ReadString(sectionPath, DataTypeField, string.Empty);
                // A missing version defaults to 1.0; a malformed stored version makes the Version
                // constructor throw, so the section reads as null.
                var versionString = optionReader.ReadString(sectionPath, VersionField, "1.0");

                var searilizationString = optionReader.ReadString(sectionPath, SearializationMethodField, string.Empty);
                SectionDataSerializationMethod searializationMethod;
                // Empty data, or a serialization value that does not parse to
                // SectionDataSerializationMethod, means no usable section.
                if(string.IsNullOrWhiteSpace(dataString) || !Enum.TryParse(searilizationString, out searializationMethod))
                {
                    return null;
                }

                // Invalid Base64 throws FormatException, which the catch turns into a null result.
                var data = Convert.FromBase64String(dataString);

                return new SettingsSectionDto
                {
                    Id = sectionId,
                    Data = data,
                    DataType = dataType,
                    SerializationMethod = searializationMethod,
                    Version = new Version(versionString),
                };

            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Erases through the writer, so it acts on the write target, not the read target.
        /// </summary>
        public void RemoveSection(SettingsSectionId sectionId)
        {
            try
            {
                var optionsWriter = GetOptionsWriter();
                var sectionPath = GetSectionPath(sectionId);
                optionsWriter.EraseSection(sectionPath);
            }
            catch(Exception)
            {
                // Nop
            }
        }

        /// <summary>
        /// Write the string value in numbered blocks of limited length
        /// when writing to the preferences ini file, so that no line is too long to be loaded
        /// </summary>
        private void WriteIniSafeString(IOptionsWriter writer, string section, string parameterName, string value)
        {
            if(writeStorageType != StorageType.PreferencesIniFile)
            {
                writer.WriteString(section, parameterName, value);
            }
            else
            {
                // Example: 4500 characters give 3 blocks, Data0 and Data1 of 2000 and Data2 of
                // 500; exactly 4000 gives 3 blocks with an empty Data2, and an empty value writes
                // one empty Data0.
                int blockCount = (value.Length / DelphiIniFileSafeBlockSize) + 1;
                for(int iblock = 0; iblock < blockCount; ++iblock)
                {
                    int startIndex = iblock * DelphiIniFileSafeBlockSize;
                    int blockSize = Math.Min(value.Length - startIndex, DelphiIniFileSafeBlockSize);
                    string dataBlock = value.Substring(startIndex, blockSize);
                    writer.WriteString(section, $"{parameterName}{iblock}", dataBlock);
                }
            }
        }

        /// <summary>
        /// Read the string stored 
        /// </summary>
        private string ReadIniSafeString(IOptionsReader reader, string section, string parameterName)
        {
            if(readStorageType != StorageType.PreferencesIniFile)
            {
                return reader.ReadString(section, parameterName, string.Empty);
            }
            else
            {
                int blockIndex = 0;
                var stringBuilder = new StringBuilder();
                string dataBlock;

                // Joins blocks 0, 1, 2 and so on until the first missing or empty one; with no
                // Data0 the result is empty, which GetSection treats as no section.
                while(!string.IsNullOrEmpty(dataBlock = reader.ReadString(section, $"{parameterName}{blockIndex}", string.Empty)))
                {
                    stringBuilder.Append(dataBlock);
                    ++blockIndex;
                }

                return stringBuilder.ToString();
            }
        }
    }
}
