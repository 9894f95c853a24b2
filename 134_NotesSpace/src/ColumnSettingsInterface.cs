/*
 * Declares a single hook for configuring grid columns from code and tag arrays.
 */
using System.Windows.Forms;



namespace NotesSpace
{
    public interface ColumnSettingsInterface
    {
        void ColumnSettings(DataGridViewColumn[] columns, string[] cods, string[] tags);
    }
}
