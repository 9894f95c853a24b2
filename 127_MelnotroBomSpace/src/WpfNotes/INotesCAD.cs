using System.Collections.Generic;
using ProjectPropertiesSpace;

namespace WpfNotes
{
    /// <summary>
    /// The older notes contract: each note of a specification section is one plain string.
    /// </summary>
    public interface INotesCAD
    {
        List<string> ReadNotes(string RazdelSp);
        void WriteNotes(List<string> notes, string RazdelSp);
        /// <summary>
        /// Names (descriptions) of the project variants.
        /// </summary>
        string[] Configurations();
        ProjectProperties projectProperties();
    }
}
