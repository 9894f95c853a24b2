/*
 * Holds the ODBC preference: a single database settings object, which the constructor sets so a
 * new instance never has a null DataBase.
 */
using Newtonsoft.Json.Linq;
using PartSource.Odbc.Settings;
using Newtonsoft.Json;
using PartSource.Interface.Preference;
using IniParser;
using IniParser.Model;

namespace PartSource.Odbc
{
    public class OdbcPreference : PartSourcePreference
    {
        public OdbcPreference()
        {
            DataBase = new OdbcSettingsDataBase();
        }

        /// <summary>
        /// DataBase information.
        /// </summary>
        public OdbcSettingsDataBase DataBase { get; set; }
    }
}
