/*
 * Builds the grid columns for material notes, one per tag and in tag order, and fills the caller's
 * array in place.
 */
using System.Windows.Forms;

namespace NotesSpace
{
    class MaterialColumns : ColumnSettingsInterface
    {
        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through
        /// ColumnSettingsInterface, which is the type Notes uses to hold it.
        /// </summary>
        void ColumnSettingsInterface.ColumnSettings(DataGridViewColumn[] columns, string[] cods, string[] tags)
        {
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = new DataGridViewColumn();
                switch (tags[i])
                {
                    case "Наименование":
                        columns[i] = new DataGridViewComboBoxColumn();
                        columns[i].HeaderText = tags[i];
                        break;
                    default:
                        columns[i] = new DataGridViewTextBoxColumn();
                        break;
                }
                switch (tags[i])
                {
                    // The unit is read-only because Notes.ChangeCell fills it from the chosen
                    // name.
                    case "Ед.изм.":
                        columns[i].ReadOnly = true;
                        break;
                }
                columns[i].HeaderText = tags[i];
            }
        }
    }
}
