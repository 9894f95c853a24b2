/*
 * Handlers for the grid's DefaultValuesNeeded event, which fires when the user starts a new row.
 * The base class only stores the tags, the name list, the grid, the formats and the designation.
 * Each subclass turns the new row's Наименование cell into a drop-down of the names and preselects
 * the first one. The document variant also adds a format drop-down and fills Обозначение.
 */
using System.Windows.Forms;

namespace NotesSpace
{
    public abstract class DefaultValuesNeeded
    {
        protected string[] tags, cods, formats;
        protected DataGridView Table;
        protected string obozn;

        public DefaultValuesNeeded(string[] tags, string[] cods, DataGridView Table, string[] formats, string obozn)
        {
            this.tags = tags;
            this.cods = cods;
            this.Table = Table;
            this.formats = formats;
            this.obozn = obozn;
        }
        public abstract void Table_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e);
    }

    class MaterialDefaultValuesNeeded : DefaultValuesNeeded
    {
        public MaterialDefaultValuesNeeded(string[] tags, string[] cods, DataGridView Table, string[] formats, string obozn)
            : base(tags, cods, Table, formats, obozn){}

        public override void Table_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
            e.Row.Cells[System.Array.IndexOf(tags, "Наименование")] = cell;
            cell.Items.AddRange(cods);
            // Preselecting Items[0] needs cods to have at least one entry. The value is set only
            // when the row is the grid's new-row placeholder.
            if (e.Row.Index == Table.NewRowIndex) cell.Value = cell.Items[0];
        }
    }

    class DocumentDefaultValuesNeeded : DefaultValuesNeeded
    {
        public DocumentDefaultValuesNeeded(string[] tags, string[] cods, DataGridView Table, string[] formats, string obozn) 
            :base(tags, cods, Table, formats, obozn) { }

        public override void Table_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
            e.Row.Cells[System.Array.IndexOf(tags, "Наименование")] = cell;
            cell.Items.AddRange(cods);

            DataGridViewComboBoxCell format_cell = new DataGridViewComboBoxCell();
            e.Row.Cells[System.Array.IndexOf(tags, "Формат")] = format_cell;
            format_cell.Items.AddRange(formats);
            // The designation given at construction is written into every new document row.
            e.Row.Cells[System.Array.IndexOf(tags, "Обозначение")].Value = obozn;

            if (e.Row.Index == Table.NewRowIndex) cell.Value = cell.Items[0];
        }
    }
}
