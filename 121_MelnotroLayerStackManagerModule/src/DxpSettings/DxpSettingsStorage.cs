/*
 * Stores settings sections through the host's options manager, either in the registry or in a
 * preferences INI file. Each section lives under Components\<component>\<section>, with its
 * version, serialization method, data type and base64 data as separate string values. Read and
 * write targets are chosen separately in the constructor, so one instance can read from one store
 * and write to another. In INI mode the base64 data is split across numbered keys, which the read
 * side joins back together. Every public operation catches all exceptions: writes fail silently
 * and reads return null.
 */
using System;
using System.IO;
using System.Text;
using Melnotro.Infrastructure.Settings;
using RT_ClientServerInterface;
using Version = System.Version;

namespace Melnotro.LayerStackManager.Module.DxpSettings
{
    public class DxpSettingsStorage : ISettingsStorageService
    {
        /// <summary>
        /// Chooses both the reader and the writer. RegistryPreviousVersion only affects reading;
        /// for writing, every value other than PreferencesIniFile means the current registry.
        /// </summary>
        public enum StorageType
        {
            Registry = 0,
            RegistryPreviousVersion = 1,
            PreferencesIniFile = 2
        }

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
        /// Largest chunk of base64 data written per INI key; longer data is split by
        /// WriteIniSafeString.
        /// </summary>
        private const int DelphiIniFileSafeBlockSize = 2000;

        private string GetComponentPath(string componentKey)
        {
            return Path.Combine("Components", componentKey);
        }

        /// <summary>
        /// Builds the key path by turning every '/' into '\' and dropping a single leading '\'. For
        /// example, component "A" with section "/x/y" gives Components\A\x\y.
        /// </summary>
        private string GetSectionPath(SettingsSectionId sectionId)
        {
            var componentPath = GetComponentPath(sectionId.ComponentKey);
            var sectionKey = sectionId.SectionKey.Replace("/", "\\");

            if (sectionKey.StartsWith("\\"))
                sectionKey = sectionKey.Remove(0, 1);

            // Path.Combine would discard the component prefix if the section key still started
            // with a separator, which is why the leading '\' is removed first.
            return Path.Combine(componentPath, sectionKey);
        }

        public DxpSettingsStorage(IOptionsManager optionsManager, string serverModuleName, string settingsPath, StorageType readStorageType, StorageType writeStorageType)
        {
            this.optionsManager = optionsManager;
            this.serverModuleName = serverModuleName;
            this.settingsPath = settingsPath;
            this.readStorageType = readStorageType;
            this.writeStorageType = writeStorageType;
        }

        /// <summary>
        /// For the INI store, settingsPath is the file path. For the previous-version registry it
        /// is the key of the older installation. For the current registry it is ignored, and an
        /// empty path is passed.
        /// </summary>
        private IOptionsReader GetSectionOptionsReader()
        {
            if (this.readStorageType == StorageType.PreferencesIniFile)
            {
                return optionsManager.GetOptionsReader_FromIniFile(settingsPath);
            }
            else if (this.readStorageType == StorageType.RegistryPreviousVersion)
            {
                return optionsManager.GetOptionsReader(serverModuleName, settingsPath);
            }
            else
            {
                return optionsManager.GetOptionsReader(serverModuleName, "");
            }
        }

        private IOptionsWriter GetOptionsWriter()
        {
            if (this.writeStorageType == StorageType.PreferencesIniFile)
            {
                return optionsManager.GetOptionsWriter_ForIniFile(settingsPath);
            }
            else
            {
                return optionsManager.GetOptionsWriter(serverModuleName);
            }
        }

        /// <summary>
        /// The section's byte data is base64-encoded so that it can be stored as a string value.
        /// </summary>
        public void UpdateSection(SettingsSectionDto section)
        {
            try
            {
                var optionsWriter = GetOptionsWriter();

                string base64EncodedString = Convert.ToBase64String(section.Data);
                var sectionPath = GetSectionPath(section.Id);

                optionsWriter.WriteString(sectionPath, VersionField, section.Version.ToString());
                optionsWriter.WriteString(sectionPath, SearializationMethodField, section.SerializationMethod.ToString());
                // Only the data value goes through the chunking helper; the short fields are
                // written as single values.
                WriteIniSafeString(optionsWriter, sectionPath, DataField, base64EncodedString);
                optionsWriter.WriteString(sectionPath, DataTypeField, section.DataType);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns null when the data is missing or blank, when the serialization method does not
        /// parse as an enum name, or when any step throws.
        /// </summary>
        SettingsSectionDto ISettingsStorageService.GetSection(SettingsSectionId sectionId)
        {
            try
            {
                var optionsReader = GetSectionOptionsReader();
                var sectionPath = GetSectionPath(sectionId);

                string data = ReadIniSafeString(optionsReader, sectionPath, DataField);
                string dataType = optionsReader.ReadString(sectionPath, DataTypeField, "");
                // Sections saved without a version value are read as version 1.0.
                string version = optionsReader.ReadString(sectionPath, VersionField, "1.0");

                string serializationMethodStr = optionsReader.ReadString(sectionPath, SearializationMethodField, "");
                SectionDataSerializationMethod serializationMethod;
                
                // Nothing is returned unless both the data and a valid serialization method are
                // present, so a partly written section reads as absent.
                if (string.IsNullOrWhiteSpace(data) ||
                    !Enum.TryParse(serializationMethodStr, out serializationMethod))
                    return null;

                // Invalid base64 throws here, and the catch below turns that into null.
                byte[] dataBytes = Convert.FromBase64String(data);

                return new SettingsSectionDto()
                {
                    Id = sectionId,
                    Data = dataBytes,
                    DataType = dataType,
                    SerializationMethod = serializationMethod,
                    Version = new Version(version)
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Erasing goes to the write store; any exception is ignored.
        /// </summary>
        public void RemoveSection(SettingsSectionId sectionId)
        {
            try
            {
                var optionsWriter = GetOptionsWriter();

                var sectionPath = GetSectionPath(sectionId);

                optionsWriter.EraseSection(sectionPath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Outside INI mode the value is written whole under the plain parameter name. In INI mode
        /// it is split into keys such as Data0, Data1 and so on.
        /// </summary>
        private void WriteIniSafeString(IOptionsWriter writer, string section, string parameterName, string value)
        {
            if (writeStorageType != StorageType.PreferencesIniFile)
            {
                writer.WriteString(section, parameterName, value);
                return;
            }
            
            // Always at least one part. For example, 4500 characters give 4500/2000+1 = 3 parts:
            // 2000, 2000 and 500 characters. Exactly 4000 characters also give 3 parts, and the
            // last one is an empty string.
            var parts = (value.Length / DelphiIniFileSafeBlockSize) + 1;

            for (int i = 0; i < parts; i++)
            {
                var startIndex = i*DelphiIniFileSafeBlockSize;
                // Math.Min limits the last chunk to the characters that are left, so Substring
                // never goes past the end.
                var length = Math.Min(value.Length - startIndex, DelphiIniFileSafeBlockSize);
                var val = value.Substring(startIndex, length);

                writer.WriteString(section, $"{parameterName}{i}", val);
            }
        }

        /// <summary>
        /// Must use the same mode as the writer so that the chunk keys line up.
        /// </summary>
        private string ReadIniSafeString(IOptionsReader reader, string section, string parameterName)
        {
            if (readStorageType != StorageType.PreferencesIniFile)
                return reader.ReadString(section, parameterName, "");

            int i = 0;
            var sb = new StringBuilder();

            string val;
            // Reads Data0, Data1 and so on, stopping at the first missing or empty key. The empty
            // trailing chunk from an exact multiple of 2000 therefore ends the loop cleanly, and
            // no keys at all yields an empty string.
            while (!string.IsNullOrEmpty(val = reader.ReadString(section, $"{parameterName}{i}", "")))
            {
                sb.Append(val);
                i++;
            }

            return sb.ToString();
        }

    }

}
