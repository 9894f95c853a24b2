using System.Collections.Generic;

namespace NotesSpace
{
    /// <summary>
    /// Default names and keys of one notes table (from NotesDefaultValues), plus the ones added
    /// while the form is open.
    /// </summary>
    public class DefaultNotesReader
    {
        private List<SectionPair> default_codes = new List<SectionPair>();

        public List<SectionPair> DefaultCodes
        {
            get { return default_codes; }
        }

        /// <summary>
        /// Names of DefaultCodes, in the same order.
        /// </summary>
        public string[] Cods
        {
            get { return default_codes.ConvertAll(x => x.Section).ToArray(); }
        }

        public void AddCodes(string section, string key)
        {
            default_codes.Add(new SectionPair(section, key));
        }

        public DefaultNotesReader(string table_name)
        {
            foreach (string[] value in NotesDefaultValues.DefaultValues.GetValues(table_name))
                default_codes.Add(new SectionPair(value[0], value[1]));
        }
    }
}
