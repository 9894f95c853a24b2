using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    /// <summary>
    /// One entry of a file dialog's file type list: a description and its file extensions (given
    /// with or without the dot, or taken from a MELMELIA file type).
    /// </summary>
    public class Filter
    {
        private readonly string m_description;

        public Filter(string description, params string[] extensions)
        {
            m_description = description;
            Extensions = extensions.Select(Normalise).ToList();
        }

        public Filter(string description, MelmeliaFileType fileType)
            : this(description, fileType.GetFileExtensions())
        {
        }

        /// <summary>The extensions, each with its leading dot (".xje").</summary>
        public IEnumerable<string> Extensions { get; }

        /// <summary>The dialog filter text, such as "XJE files (*.xje)|*.xje".</summary>
        public string GetFilter(bool pluralise)
        {
            string patterns = string.Join(";", Extensions.Select(e => "*" + e));
            string description = pluralise && !m_description.EndsWith("s") ? m_description + "s" : m_description;
            return $"{description} ({patterns})|{patterns}";
        }

        private static string Normalise(string extension)
        {
            string ext = extension.TrimStart('*');
            return ext.StartsWith(".") ? ext : "." + ext;
        }
    }
}
