/*
 * Builds the grid columns for document notes, one per tag and in tag order, and fills the caller's
 * array in place.
 */
using System.Windows.Forms;

namespace NotesSpace
{
    class DocumentColumns : ColumnSettingsInterface
    {
        public void ColumnSettings(DataGridViewColumn[] columns, string[] cods, string[] tags)
        {
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = new DataGridViewColumn();
                // Наименование and Формат become combo-box columns, matching the combo-box cells
                // that the table writer and the new-row handler put there. All other tags become
                // text columns.
                switch (tags[i])
                {
                    case "Наименование":
                    case "Формат":
                        columns[i] = new DataGridViewComboBoxColumn();
                        break;
                    default:
                        columns[i] = new DataGridViewTextBoxColumn();
                        break;
                }
                switch (tags[i])
                {
                    // The document code is shown but cannot be edited.
                    case "Код_документа":
                        columns[i].ReadOnly = true;
                        break;
                    case "Наименование":
                        columns[i].Width = 300;
                        break;
                }
                columns[i].HeaderText = tags[i];
            }
        }

    }
}
