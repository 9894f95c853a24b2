using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace NotesDefaultValues
{
    /// <summary>
    /// Default entries of the notes tables (a name and the key that follows from it, such as a
    /// document code or a unit), read from an XML file beside the assembly:
    /// &lt;DefaultValues&gt;&lt;Table Name="Материалы"&gt;&lt;Value Name="Вода" Key="л"/&gt;&lt;/Table&gt;&lt;/DefaultValues&gt;.
    /// A missing file gives no defaults.
    /// </summary>
    public class DefaultValues
    {
        private static Dictionary<string, List<string[]>> tables = new Dictionary<string, List<string[]>>();

        /// <summary>
        /// Name/key pairs of a table, in file order; empty when the table has none.
        /// </summary>
        public static List<string[]> GetValues(string table_name)
        {
            List<string[]> values;
            return tables.TryGetValue(table_name, out values) ? new List<string[]>(values) : new List<string[]>();
        }

        public DefaultValues(string file_name)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(DefaultValues).Assembly.Location), file_name);
            var read = new Dictionary<string, List<string[]>>();
            if (File.Exists(path))
            {
                foreach (XElement table in XDocument.Load(path).Root.Elements("Table"))
                {
                    var values = new List<string[]>();
                    foreach (XElement value in table.Elements("Value"))
                        values.Add(new string[] { (string)value.Attribute("Name") ?? "", (string)value.Attribute("Key") ?? "" });
                    read[(string)table.Attribute("Name") ?? ""] = values;
                }
            }
            tables = read;
        }
    }
}
