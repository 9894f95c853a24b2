/*
 * Fills a grid from a list of element rows laid out by tags. The base constructor stores its
 * arguments and calls ToTable at once, so creating a subclass is what loads the table. The
 * subclasses clear existing rows, add one row per element in list order, and put combo-box cells
 * with their own item lists into the drop-down columns. A null element list leaves the grid empty.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace NotesSpace
{
    public abstract class WriteTable
    {
        protected DataGridView Table;
        protected List<string[]> Elements;
        protected string[] tags, formats, cods;
        protected abstract void ToTable();

        public WriteTable(DataGridView Table, List<string[]> Elements, string[] tags, string[] formats, string[] cods)
        {
            this.Table = Table;
            this.Elements = Elements;
            this.tags = tags;
            this.formats = formats;
            this.cods = cods;

            ToTable();
        }
    }

    class DocumentsWriteTable : WriteTable
    {
        public DocumentsWriteTable(DataGridView Table, List<string[]> Elements, string[] tags, string[] formats, string[] cods)
            : base(Table, Elements, tags, formats, cods) { }

        protected override void ToTable()
        {
            Table.Rows.Clear();
            if(Elements != null)
            {
                for (int i = 0; i < Elements.Count; i++)
                {
                    Table.Rows.Add();
                    DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Формат")] = cell;

                    cell.Items.AddRange(formats);
                    // Any "*)" marker is removed from the stored format before it is shown.
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Формат")].Value = Elements[i][System.Array.IndexOf(tags, "Формат")].Replace("*)", "");
                    string docCode = Elements[i][System.Array.IndexOf(tags, "Код_документа")];
                    // Without a document code, the designation is shown as stored. Otherwise the
                    // code is removed from it: "X-12CD" with code "CD" shows as "X-12".
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Обозначение")].Value = string.IsNullOrEmpty(docCode) ? Elements[i][System.Array.IndexOf(tags, "Обозначение")] : Elements[i][System.Array.IndexOf(tags, "Обозначение")].Replace(docCode, "");

                    cell = new DataGridViewComboBoxCell();
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Наименование")] = cell;
                    cell.Items.AddRange(cods);

                    // The stored name becomes the value. Notes takes cods from the reader after
                    // registering the names found in the notes.
                    cell.Value = Elements[i][System.Array.IndexOf(tags, "Наименование")];
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Код_документа")].Value = Elements[i][System.Array.IndexOf(tags, "Код_документа")];
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Код_документа")].ReadOnly = true;
                    // The format followed by a space and any "*)" are removed from the note, which
                    // is then trimmed. "А4 x*)" with format "А4" becomes "x".
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Примечание")].Value = Elements[i][System.Array.IndexOf(tags, "Примечание")].Replace(Elements[i][System.Array.IndexOf(tags, "Формат")] + " ", "").Replace("*)", "").Trim();
                }
            }
            else Elements = new List<string[]>();
        }
    }

    class MaterialsWriteTable : WriteTable
    {
        public MaterialsWriteTable(DataGridView Table, List<string[]> Elements, string[] tags, string[] formats, string[] cods)
            : base(Table, Elements, tags, formats, cods) { }

        protected override void ToTable()
        {
            Table.Rows.Clear();
            if (Elements != null)
            {
                for (int i = 0; i < Elements.Count; i++)
                {
                    // The row is added before its cells are touched, so row i matches element i;
                    // CheckBoxes depends on that order.
                    Table.Rows.Add();
                    DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Наименование")] = cell;

                    cell.Items.AddRange(cods);
                    cell.Value = Elements[i][System.Array.IndexOf(tags, "Наименование")];
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Количество")].Value = Elements[i][System.Array.IndexOf(tags, "Количество")];
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Ед.изм.")].Value = Elements[i][System.Array.IndexOf(tags, "Ед.изм.")];
                    // The unit is locked on each cell as well as by its column, and
                    // Notes.ChangeCell fills it when the name changes.
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Ед.изм.")].ReadOnly = true;
                    Table.Rows[i].Cells[System.Array.IndexOf(tags, "Примечание")].Value = Elements[i][System.Array.IndexOf(tags, "Примечание")];
                }
            }
            else Elements = new List<string[]>();
        }
    }
}
