using System.Collections.Generic;
using System.Text;

namespace MELMELIA.NetList.Importers
{
    /// <summary>
    /// Splits a line at a delimiter character, except where the delimiter is inside double
    /// quotes; quotes are kept in the fields.
    /// </summary>
    internal class DelimitedFieldParser
    {
        private readonly char m_delimiter;

        public DelimitedFieldParser(char delimiter)
        {
            m_delimiter = delimiter;
        }

        public string[] ParseLine(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;

            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }

                if (c == m_delimiter && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }

            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
