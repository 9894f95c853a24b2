/*
 * Loads and saves ODBC part source preferences through a repository. Loading accepts JSON, which
 * is deserialised into OdbcPreference before every table is linked to its database settings and
 * every field map is initialised. Any other text is parsed as INI into a preference with fixed OLE
 * DB defaults. Saving always writes JSON, so INI settings that are saved once are read back as
 * JSON afterwards.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PartSource.Interface.Preference;
using PartSource.Odbc.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using IniParser;
using IniParser.Model;
using IniParser.Parser;

namespace PartSource.Odbc
{
    public class OdbcPreferenceManager : IPartSourcePreferenceManager
    {
        #region Fields

        private readonly IPreferenceRepository preferenceRepository;

        #endregion Fields

        #region Constructors

        public OdbcPreferenceManager(IPreferenceRepository preferenceRepository)
        {
            this.preferenceRepository = preferenceRepository;
        }

        #endregion Constructors

        #region Interface methods

        public PartSourcePreference GetPreferences()
        {
            var partSourceSettings = preferenceRepository.LoadSettings();

            if (IsJson(partSourceSettings))
            {
                var preferences = JsonConvert.DeserializeObject<OdbcPreference>(partSourceSettings);

                if (preferences.DataBase != null && preferences.DataBase.Tables != null)
                {
                    foreach (var settingsTable in preferences.DataBase.Tables)
                    {
                        // OdbcPartSource reaches connection settings through each table's
                        // SettingsDataBase, so every table needs this link to the parent database
                        // object.
                        settingsTable.SetSettingsDataBase(preferences.DataBase);

                        if (settingsTable.FieldMaps != null)
                        {
                            foreach (var item in settingsTable.FieldMaps)
                            {
                                item.Init();
                            }
                        }
                    }
                }

                return preferences;
            }

            return LoadDataBaseSettingsFromIni(partSourceSettings);
        }

        public void SavePreference(PartSourcePreference preference)
        {
            string serialized = JsonConvert.SerializeObject(preference);
            preferenceRepository.SaveSettings(serialized);
        }

        #endregion Interface methods

        #region Private methods

        /// <summary>
        /// True only when the text parses as a JSON object; arrays, bare values, invalid text and
        /// null all throw inside JObject.Parse and count as not JSON.
        /// </summary>
        private static bool IsJson(string settings)
        {
            try
            {
                JObject.Parse(settings);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Every INI source uses the Wizard source type and the System.Data.OleDb provider, and
        /// every table gets the MpnAndManufacturer key field whatever the file says.
        /// </summary>
        private OdbcPreference LoadDataBaseSettingsFromIni(string settings)
        {
            var odbcPreference = new OdbcPreference();

            var parser = new IniDataParser();
            parser.Configuration.CommentChar = '#';
            var data = parser.Parse(settings);

            var settingsDb = new OdbcSettingsDataBase();
            settingsDb.ConnectionSourceType = ConnectionSourceType.Wizard;
            settingsDb.DataProviderName = "System.Data.OleDb";

            // Without a DatabaseLinks section, the connection fields keep the defaults of a new
            // settings object.
            var section = data["DatabaseLinks"];
            if (section != null)
            {
                settingsDb.ConnectionString = section["ConnectionString"];
                settingsDb.DatabaseType = section["LibraryDatabaseType"];
                settingsDb.LibraryDatabasePath = section["LibraryDatabasePath"];
                var useRelativePath = section["DatabasePathRelative"];
                // Only the exact value "1" makes the path relative; "true" or "yes" leave it
                // false.
                settingsDb.DatabasePathRelative = string.Equals("1", useRelativePath);
                settingsDb.LeftQuote = section["LeftQuote"];
                settingsDb.RightQuote = section["RightQuote"];
            }

            // Tables are read from sections Table1, Table2 and so on, stopping at the first
            // missing number; with Table1, Table2 and Table4, Table4 is never read.
            var i = 1;
            while (true)
            {
                var tableKeyName = string.Format("Table{0}", i);
                var tableSection = data[tableKeyName];
                if (tableSection != null)
                {
                    var settingsTable = new OdbcSettingsTable(settingsDb);
                    settingsTable.KeyField = KeyFieldType.MpnAndManufacturer;
                    settingsTable.SchemaName = tableSection["SchemaName"];
                    settingsTable.TableName = tableSection["TableName"];
                    settingsTable.UserWhereText = tableSection["UserWhereText"];
                    bool outEnabled;
                    // A missing value, or one that is not "true" or "false" (any case), leaves the
                    // table disabled.
                    bool.TryParse(tableSection["Enabled"], out outEnabled);
                    settingsTable.Enabled = outEnabled;

                    settingsTable.FieldMaps.AddRange(LoadFieldMapsFromIni(data, settingsTable.TableName));

                    settingsDb.Tables.Add(settingsTable);
                    ++i;
                }
                else
                {
                    break;
                }
            }

            odbcPreference.DataBase = settingsDb;

            return odbcPreference;
        }

        /// <summary>
        /// Scans every section whose name contains "FieldMap" (case-sensitive) and keeps those
        /// whose Options hold "|TableNameOnly=&lt;name&gt;|", matched without regard to case. The
        /// pipes on both sides are needed, so a table entry at the very start of Options without a
        /// leading pipe does not match. For table "parts", Options
        /// "|TableNameOnly=Parts|FieldNameOnly=MPN|ParameterName=[Part Number]|" gives FieldName
        /// "MPN" and ParameterName "Part Number".
        /// </summary>
        private IEnumerable<OdbcSettingsFieldMap> LoadFieldMapsFromIni(IniData iniData, string tableName)
        {
            var fieldMaps = new List<OdbcSettingsFieldMap>();

            var sections = iniData.Sections.Where(s => s.SectionName.Contains("FieldMap"));

            foreach (var fieldMapSection in sections)
            {
                var options = fieldMapSection.Keys["Options"];

                if (!string.IsNullOrEmpty(options))
                {
                    var sectionTableName = string.Format("|TableNameOnly={0}|", tableName).ToLower();

                    if (options.IndexOf(sectionTableName, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        // different table section
                        continue;
                    }

                    var optionsArray = options.Split(new string[] { "|" },
                        StringSplitOptions.RemoveEmptyEntries);

                    var fieldMap = new OdbcSettingsFieldMap();

                    // Options are matched by substring in this order, so an option containing both
                    // names is taken as FieldNameOnly. The TableNameOnly entry matches none of the
                    // three and is skipped.
                    foreach (var option in optionsArray)
                    {
                        if (option.IndexOf("FieldNameOnly", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            fieldMap.FieldName = GetFieldPrameterValue(option);
                        }
                        else if (option.IndexOf("ParameterName", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            fieldMap.ParameterName = GetFieldPrameterValue(option);
                            if (!string.IsNullOrEmpty(fieldMap.ParameterName))
                            {
                                fieldMap.ParameterName = fieldMap.ParameterName.Replace("[", "").Replace("]", "");
                            }

                            // Init and the searchable flag only run when a ParameterName option is
                            // present; a map without one is still added but not initialised here.
                            fieldMap.Init();

                            fieldMap.IsSearchable = OdbcSettingsFieldMap.IsSearchableField(fieldMap.ParameterName);
                        }
                        else if (option.IndexOf("FieldType", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            fieldMap.FieldType = GetFieldPrameterValue(option);
                        }
                    }

                    fieldMaps.Add(fieldMap);
                }
            }

            return fieldMaps;
        }

        /// <summary>
        /// Returns the text after "=" only when splitting gives exactly two non-empty parts.
        /// "FieldNameOnly=MPN" gives "MPN", while "FieldNameOnly=" and "X=a=b" both give an empty
        /// string.
        /// </summary>
        private string GetFieldPrameterValue(string fieldPrameterValue)
        {
            var fieldOption = fieldPrameterValue.Split(new string[] {"="}, StringSplitOptions.RemoveEmptyEntries);
            if (fieldOption.Length == 2)
            {
                return fieldOption[1];
            }

            return string.Empty;
        }
        #endregion Private methods
    }
}
