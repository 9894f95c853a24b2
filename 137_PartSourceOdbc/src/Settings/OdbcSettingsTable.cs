/*
 * Describes one source table: its name, key field, filter text, field maps and column aliases,
 * plus a back reference to the parent database. That reference is kept out of JSON and must be set
 * through the constructor or SetSettingsDataBase. Parameter lookups search FieldMaps by
 * case-insensitive parameter name. The manufacturer column pairs are derived from those maps once,
 * on first request, and then cached. GetOdbcSourceName and TryGetOdbcSourceName join the database
 * and table names into one escaped string and split such a string back into the two names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PartSource.Interface;

namespace PartSource.Odbc.Settings
{

    /// <summary>
    /// Information about table.
    /// </summary>
    public class OdbcSettingsTable
    {
        /// <summary>
        /// It's fabric for constructing the list of manufactrers.
        /// For lazy construction
        /// </summary>
        private readonly Lazy<IEnumerable<OdbcSettingsManufacturer>> settingsManufacturerFactory;

        private OdbcSettingsDataBase settingsDataBase;

        public OdbcSettingsTable()
        {
            FieldMaps = new List<OdbcSettingsFieldMap>();
            FieldAliases = new List<OdbcSettingsFieldAlias>();
            // The list is built on the first GetManufacturers call and then reused, so changes to
            // FieldMaps after that are not seen.
            settingsManufacturerFactory = new Lazy<IEnumerable<OdbcSettingsManufacturer>>(MakeManufacturersList);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the lists and the lazy factory exist before
        /// the parent is stored.
        /// </summary>
        public OdbcSettingsTable(OdbcSettingsDataBase settingsDataBase):this()
        {
            this.settingsDataBase = settingsDataBase;
        }

        public static bool TryGetOdbcSourceName(string escapedString, out string settingsDataBaseName, out string tableName)
        {
           
            // Outputs are cleared first so they hold empty strings whenever false is returned.
            settingsDataBaseName = string.Empty;
            tableName = string.Empty;
            var list = Utils.DeEscapingStrings(escapedString).ToList();
            // Only a result of exactly two parts is accepted, read as database name then table
            // name, the order GetOdbcSourceName passes them in.
            if(list.Count == 2)
            {
                settingsDataBaseName = list[0];
                tableName = list[1];
                return true;
            }
            return false;
        }


        /// <summary>
        /// Parent settings
        /// </summary>
        [JsonIgnore]
        public OdbcSettingsDataBase SettingsDataBase
        {
            get { return settingsDataBase; }
        }



        public void SetSettingsDataBase(OdbcSettingsDataBase settingsDb)
        {
            settingsDataBase = settingsDb;
        }

        /// <summary>
        /// Имя схемы
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// Имя текущей таблицы
        /// </summary>
        public string TableName { get; set; }
        
        /// <summary>
        /// Флаг использования таблицы
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Имя ключевого поля
        /// </summary>
        public KeyFieldType KeyField { get; set; }


        public string UserWhereText { get; set; }

        public List<OdbcSettingsFieldMap> FieldMaps { get; set; }

        public List<OdbcSettingsFieldAlias> FieldAliases { get; set; }

        public IEnumerable<OdbcSettingsManufacturer> GetManufacturers()
        {
            return settingsManufacturerFactory.Value;

        }

        private IEnumerable<OdbcSettingsManufacturer> MakeManufacturersList()
        {
            var retVal = new List<OdbcSettingsManufacturer>();
            if (FieldMaps == null)
            {
                return retVal;
            }
            // Numbering starts at 1: pairs are looked up as "Manufacturer Name N" and
            // "Manufacturer Part Num N", and the loop stops at the first N where either map is
            // missing. With maps for pairs 1 and 2 and only a name for 3, two pairs result; a gap
            // at 2 also hides pair 3.
            var manufacturer = GetFieldMapByParamName(string.Format("{0} 1", OdbcSettingsFieldMap.SystemFieldNameManufacturerName));
            var mpn = GetFieldMapByParamName(string.Format("{0} 1", OdbcSettingsFieldMap.SystemFieldNameManufacturerPartNum));

            while (manufacturer != null && mpn != null)
            {
                retVal.Add(new OdbcSettingsManufacturer
                               {
                                   FieldNameManufacturerName = manufacturer.FieldName,
                                   ParamNameManufacturerName = manufacturer.ParameterName,
                                   FieldNameManufacturerPartNumber = mpn.FieldName,
                                   ParamNameManufacturerPartNumber = mpn.ParameterName
                               }
                    );
                // Each pass adds one entry, so Count + 1 is the next number to look up.
                var num = retVal.Count + 1;
                manufacturer = GetFieldMapByParamName(string.Format("{0} {1}", OdbcSettingsFieldMap.SystemFieldNameManufacturerName, num));
                mpn = GetFieldMapByParamName(string.Format("{0} {1}", OdbcSettingsFieldMap.SystemFieldNameManufacturerPartNum, num));
            }

            return retVal;
        }

        public OdbcSettingsFieldMap GetFieldMapByParamName(string paramName)
        {
            if (FieldMaps == null)
            {
                return null;
            }
            // Returns null when FieldMaps is null or no map matches; when names repeat, the first
            // case-insensitive match wins.
            return FieldMaps.FirstOrDefault(f => string.Equals(f.ParameterName, paramName, StringComparison.OrdinalIgnoreCase));
        }

        public string GetFieldNameByParamName(string paramName)
        {
            var f = GetFieldMapByParamName(paramName);
            
            return f?.FieldName;
        }

        /// <summary>
        /// Returns escaped odbc source name
        /// </summary>
        /// <returns>escaped string</returns>
        public string GetOdbcSourceName()
        {
           // Requires the parent database to be set, because its Name is the first part.
           return Utils.EscapingStrings(new string[] {settingsDataBase.Name, TableName});
        }
    }


}
