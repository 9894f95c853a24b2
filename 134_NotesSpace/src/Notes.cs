/*
 * Builds a Windows Forms editor for one section of project notes, loads its rows from the
 * INotesCAD source and writes edited rows back. The base constructor runs a fixed sequence. A
 * subclass's Set_general_arg supplies the section name, tags, duplicate key and column settings;
 * then the form is built, notes are read and de-duplicated, and unknown name/key pairs are
 * registered. After that a WriteTable subclass fills the grid and CheckBoxes adds the variant
 * columns. Elements is the working row list shared by reading, writing and export, and
 * Set_Elements and GetCollection convert between its tag layout and an external one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System;
using System.Drawing;

namespace NotesSpace
{
    /// <summary>
    /// Класс формы для работы с примечанием.
    /// </summary>
    public abstract class Notes
    {
        /// <summary>
        /// Список элементов.
        /// </summary>
        protected List <string[]> Elements = new List<string[]>();

        /// <summary>
        /// GetCollection clears and refills this list on every call, so a list returned earlier
        /// changes on the next call.
        /// </summary>
        protected List <string[]> XMLElements =  new List <string[]>();

        protected DataGridView Table =  new DataGridView();

        private Button remove_record = new Button(),
                        write_elements =  new Button();

        private Form Form = new Form();

        /// <summary>
        /// Колонки таблицы
        /// </summary>
        protected string[] tags, section_key_arg = new string[] { "Наименование", null },
            formats = new string[] {"А4", "А3", "А2", "А1", "А4, А3", "А4, А3, А2", "А4, А3, А2, А1", "А4, А2", "А4, А2, А1", "А3, А2", "А3, А2, А1", "А2, А1" };
        protected DataGridViewColumn[] columns;
        protected string TableName;

        private INotesCAD iNotesCad;

        protected DefaultNotesReader default_notes_reader;

        protected ColumnSettingsInterface column_settings;

        protected DefaultValuesNeeded default_values_needed;

        protected WriteTable write_table;

        protected string[] variant_names;

        protected CheckBoxes checkboxes;

        private ProjectPropertiesSpace.ProjectProperties projectProperties;

        /// <summary>
        /// Holds the name/key pairs taken from the DefaultNotesReader after add_unknown_values.
        /// ChangeCell indexes it in parallel with cods.
        /// </summary>
        protected List <SectionPair> codes;

        /// <summary>
        /// Column indices passed to Comparers.Component_Repeat when Elements is de-duplicated.
        /// </summary>
        protected int[] duplicates;

        /// <summary>
        /// Names offered in the Наименование drop-downs, taken from the reader after unknown pairs
        /// have been added.
        /// </summary>
        protected string[] cods;

        /// <summary>
        /// Вызов определения общих аргументов.
        /// </summary>
        protected abstract void Set_general_arg();

        protected abstract void write_to_table();
        protected abstract void Table_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e);

        /// <summary>
        /// Галочки состав проекта.
        /// </summary>
        public CheckBoxes CheckBoxs
        {
            get { return checkboxes; }
        }

        /// <summary>
        /// Registers with the reader each (section, key) pair in Elements that it does not already
        /// have, using the columns named by section_key_arg; for materials these are Наименование
        /// and Ед.изм. It then reloads cods and codes from the reader, which replaces any codes
        /// list set in Set_general_arg.
        /// </summary>
        protected void add_unknown_values()
        {
            foreach (string[] element in Elements)
            {
                if(!default_notes_reader.DefaultCodes.Exists(x => x.Section.Equals(element[System.Array.IndexOf(tags, section_key_arg[0])]) && x.Key.Equals(element[System.Array.IndexOf(tags, section_key_arg[1])])))
                {
                    default_notes_reader.AddCodes(element[System.Array.IndexOf(tags, section_key_arg[0])],
                        element[System.Array.IndexOf(tags, section_key_arg[1])]);
                }
            }
            cods = default_notes_reader.Cods;
            codes = default_notes_reader.DefaultCodes;
        }

        /// <summary>
        /// Обработка изменений в ячейке таблицы.
        /// </summary>
        protected void ChangeCell(object sender, DataGridViewCellEventArgs e)
        {
            // An edited row turns white. If it is the row just above the placeholder, the
            // placeholder is colored LightCoral again, so it stays marked after a new row is
            // committed above it.
            Table.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.White;
            if (e.RowIndex + 1 == Table.NewRowIndex) Table.Rows[Table.NewRowIndex].DefaultCellStyle.BackColor = Color.LightCoral;

            // Changing the name column copies the key of the matching pair. The chosen name's
            // index in cods selects the entry in codes, so a name at cods[2] writes codes[2].Key
            // into the key column. A name missing from cods gives index -1, and the indexing
            // throws.
            if (e.ColumnIndex == System.Array.IndexOf(tags, section_key_arg[0]))
                Table[System.Array.IndexOf(tags, section_key_arg[1]), e.RowIndex].Value = codes[System.Array.IndexOf(cods, (string)Table[e.ColumnIndex, e.RowIndex].Value)].Key;
        }

        /// <summary>
        /// Метод получения колекций элементов из основного проекта в форму.
        /// </summary>
        public void Set_Elements(List<string[]> collection, string[] external_tags)
        {
            // Keeps only records whose Раздел_Сп equals this form's TableName, then maps each one
            // onto the local tags. Every local tag must exist in external_tags.
            Elements.Clear();
            collection = collection.FindAll(x => x[System.Array.IndexOf(external_tags, "Раздел_Сп")].Equals(TableName));
            for (int i = 0; i < collection.Count; i++)
            {
                string[] element = new string[tags.Length], externalelement = collection[i];
                for (int j = 0; j < tags.Length; j++)
                    element[j] = externalelement[System.Array.IndexOf(external_tags, tags[j])];

                switch (TableName)
                {
                    case "Комплекты":
                    case "Документация":
                        // Reverses the folding done on export. With Формат "*)" and note "А4, А3;
                        // x", Формат becomes "А4, А3" and the note becomes " x", because the
                        // removed text is the format plus ';'.
                        if (element[System.Array.IndexOf(tags, "Формат")].Equals("*)"))
                        {
                            element[System.Array.IndexOf(tags, "Формат")] = element[System.Array.IndexOf(tags, "Примечание")].Split(';')[0];
                            element[System.Array.IndexOf(tags, "Примечание")] = element[System.Array.IndexOf(tags, "Примечание")].Replace(element[System.Array.IndexOf(tags, "Формат")] + ";", "");
                        }
                        break;
                    case "Материалы":
                        // If the note contains ';', its first part is taken as the unit: "кг; x"
                        // gives unit "кг" and note " x".
                        if (element[System.Array.IndexOf(tags, "Примечание")].IndexOf(";") != -1)
                        {
                            element[System.Array.IndexOf(tags, "Ед.изм.")] = element[System.Array.IndexOf(tags, "Примечание")].Split(';')[0];
                            element[System.Array.IndexOf(tags, "Примечание")] = element[System.Array.IndexOf(tags, "Примечание")].Replace(element[System.Array.IndexOf(tags, "Ед.изм.")] + ";", "");
                        }
                        break;
                }


                Elements.Add(element);
            }
        }

        /// <summary>
        /// свойство получения формы.
        /// </summary>
        public Form Forma
        {
            get { return Form; }
        }

        private void ReadProjectProperties()
        {
            projectProperties = iNotesCad.projectProperties();
        }

        private void ReadNotes()
        {
            // Rows that the Component_Repeat comparer treats as equal, given the duplicates
            // indices, are reduced to the first one.
            Elements = iNotesCad.ReadNotes(TableName);
            Elements = Elements.Distinct(new Comparers.Component_Repeat(duplicates)).ToList();
        }

        /// <summary>
        /// Appends each committed grid row to Elements, stopping at the placeholder row, then
        /// de-duplicates the list, hands it to the CAD side and clears it. Each element holds the
        /// tag cells followed by one "1" or "0" per variant, and an unset checkbox takes the
        /// CheckBoxes default. Anything Elements held before the call is written too, which is why
        /// write_elements_Click starts from an empty list.
        /// </summary>
        public void WriteNotes()
        {
            string[] element;
            for (int i = 0; i < Table.RowCount; i++)
            {
                if (i == Table.NewRowIndex) break;

                element = new string[tags.Length + variant_names.Length];
                DataGridViewRow row = Table.Rows[i];
                    
                // Reads tag and checkbox cells alike as text; the next loop replaces the checkbox
                // text with 0/1 flags.
                for (int j = 0; j < element.Length; j++)
                {
                    if (row.Cells[j].Value == null) element[j] = "";
                    else element[j] = row.Cells[j].Value.ToString();
                }

                for (int j = 0; j < variant_names.Length; j++)
                {
                    if (row.Cells[j + tags.Length].Value != null)
                    {
                        if ((bool)row.Cells[j + tags.Length].Value) element[j + tags.Length] = "1";
                        else element[j + tags.Length] = "0";
                    }
                    else element[j + tags.Length] = Convert.ToInt32(checkboxes.CheckBoxDefaultValue).ToString();
                }
                Elements.Add(element);
            }
            Elements = Elements.Distinct(new Comparers.Component_Repeat(duplicates)).ToList();
            iNotesCad.WriteNotes(Elements, TableName);
            Elements.Clear();
        }

        /// <summary>
        /// Создание и настройка формы для работы с примечанием.
        /// </summary>
        private void FormSettings()
        {
            // Creates new buttons and a new grid, so handlers and columns attach to fresh
            // controls. ColumnSettings fills columns in place from tags before they are added.
            remove_record = new Button();
            write_elements = new Button();
            Table = new DataGridView();

            columns = new DataGridViewColumn[tags.Length];

            column_settings.ColumnSettings(columns, cods, tags);

            ((System.ComponentModel.ISupportInitialize)(Table)).BeginInit();
            // BeginInit/SuspendLayout and the matching EndInit/ResumeLayout wrap the setup, so
            // layout is applied once at the end.
            Form.SuspendLayout();

            write_elements.Location = new System.Drawing.Point(12, 12);
            write_elements.Size = new System.Drawing.Size(190, 23);
            write_elements.Text = "Записать изменения в проект";
            write_elements.UseVisualStyleBackColor = true;
            write_elements.Click += new EventHandler(write_elements_Click);

            remove_record.Location = new Point(608, 12);
            remove_record.Size = new Size(170, 23);
            remove_record.Text = "Удалить выделенную запись";
            remove_record.UseVisualStyleBackColor = true;
            remove_record.Click += new EventHandler(remove_record_Click);

            Table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Table.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            Table.Columns.AddRange(columns);
            Table.Location = new System.Drawing.Point(13, 41);
            Table.RowHeadersVisible = false;
            Table.Size = new System.Drawing.Size(765, 195);
            Table.TabIndex = 2;

            Form.AutoScaleDimensions = new SizeF(6F, 13F);
            Form.AutoScaleMode = AutoScaleMode.Font;
            Form.ClientSize = new Size(790, 248);
            Form.Controls.Add(Table);
            Form.Controls.Add(remove_record);
            Form.Controls.Add(write_elements);
            Form.MaximizeBox = true;
            Form.Text = TableName;
            ((System.ComponentModel.ISupportInitialize)(Table)).EndInit();
            Form.ResumeLayout(false);

            // The placeholder row is colored when the form is activated, new rows get the subclass
            // defaults, and every cell edit runs ChangeCell.
            Form.Activated += new EventHandler(Table_Show);
            Table.DefaultValuesNeeded += Table_DefaultValuesNeeded;
            Table.CellValueChanged += ChangeCell;
        }
        /// <summary>
        /// Converts Elements to the xml_tags layout. Наименование also fills UniqueID, Fitted is
        /// always "1", Раздел_Сп is the section name, and missing fields become empty. A format
        /// longer than two characters moves into the note as "format; note", and Формат is set to
        /// "*)". Unlike CheckBoxes.VariantCollection, it does not read the variant checkboxes.
        /// </summary>
        public List <string[]> GetCollection(string[] xml_tags)
        {
            XMLElements.Clear();
            foreach (var element in Elements) {
                string[] XMLelement = new string[xml_tags.Length];
                for (int i = 0; i < tags.Length; i++)
                {
                    switch (tags[i])
                    {
                        case "Наименование":
                            XMLelement[System.Array.IndexOf(xml_tags, "UniqueID")] = element[System.Array.IndexOf(tags, "Наименование")];
                            XMLelement[System.Array.IndexOf(xml_tags, "Наименование")] = element[System.Array.IndexOf(tags, "Наименование")];
                            break;
                        default:
                            XMLelement[System.Array.IndexOf(xml_tags, tags[i])] = element[System.Array.IndexOf(tags, tags[i])];
                            break;
                    }
                }

                XMLelement[System.Array.IndexOf(xml_tags, "Fitted")] = "1";
                XMLelement[System.Array.IndexOf(xml_tags, "Раздел_Сп")] = TableName;

                for (int j = 0; j < XMLelement.Length; j++)
                {
                    if (XMLelement[j] == null) XMLelement[j] = "";
                }

                if (XMLelement[System.Array.IndexOf(xml_tags, "Формат")].Trim().Length > 2)
                {
                    if (XMLelement[System.Array.IndexOf(xml_tags, "Примечание")].Trim().Length > 0)
                        XMLelement[System.Array.IndexOf(xml_tags, "Примечание")] = XMLelement[System.Array.IndexOf(xml_tags, "Формат")] + "; " + XMLelement[System.Array.IndexOf(xml_tags, "Примечание")];
                    else XMLelement[System.Array.IndexOf(xml_tags, "Примечание")] = XMLelement[System.Array.IndexOf(xml_tags, "Формат")];

                    XMLelement[System.Array.IndexOf(xml_tags, "Формат")] = "*)";
                }

                XMLElements.Add(XMLelement);
            }
            return XMLElements;
        }

        /// <summary>
        /// Reads a named value from the project properties loaded in the constructor.
        /// </summary>
        protected string get_property(string name_property)
        {
            return projectProperties.GetProperties(name_property);
        }

        /// <summary>
        /// The order matters. Set_general_arg must run before FormSettings, which needs tags and
        /// column_settings. add_unknown_values must run before write_to_table, so cods is taken
        /// from the reader after the pairs found in the notes are added. CheckBoxes comes last
        /// because it writes into the rows that write_to_table creates.
        /// </summary>
        private void Initialization()
        {
            new NotesDefaultValues.DefaultValues("DefaultValues.xml");
            ReadProjectProperties();
            variant_names = iNotesCad.GetVariantNames();
            Set_general_arg();
            default_notes_reader = new DefaultNotesReader(TableName);
            FormSettings();
            ReadNotes();
            add_unknown_values();
            write_to_table();
            checkboxes = new CheckBoxes(TableName, Table, tags, variant_names, Elements);
        }

        private void Table_Show(object sender, EventArgs e)
        {
            Table.Rows[Table.NewRowIndex].DefaultCellStyle.BackColor = Color.LightCoral;
        }
        private void remove_record_Click(object sender, EventArgs e)
        {
            Table.Rows[Table.NewRowIndex].DefaultCellStyle.BackColor = Color.LightCoral;
            DataGridViewSelectedCellCollection cells = Table.SelectedCells;
            List<int> tmp_list = new List<int>();
            for (int i = 0; i < cells.Count; i++)
                tmp_list.Add(cells[i].RowIndex);

            // Row indices are de-duplicated and sorted, then removed from highest to lowest so
            // that earlier removals don't shift rows still waiting to be removed. With rows 1 and
            // 3 selected, row 3 goes first. The placeholder row is skipped.
            tmp_list = new List<int>(tmp_list.Distinct().OrderBy(i=>i));
            for (int i = tmp_list.Count - 1; i >= 0; i--)
            {
                if (!Table.Rows[tmp_list[i]].IsNewRow)
                {
                    Table.Rows.Remove(Table.Rows[tmp_list[i]]);
                    Table.Update();
                }
            }
        }

        private void write_elements_Click(object sender, EventArgs e)
        {
            // Starts from an empty list so only the grid's rows are written, then closes the form.
            Elements = new List<string[]>();
            WriteNotes();
            Form.Close();
        }

        public Notes(INotesCAD iNotesCad)
        {
            this.iNotesCad = iNotesCad;
            Initialization();
        }
    }

    public class MaterialsNotes : Notes
    {
        protected override void Set_general_arg()
        {
            TableName = "Материалы";
            tags = new string[] { "Наименование", "Количество", "Ед.изм.", "Примечание" };
            // A starting code list; add_unknown_values later replaces it with the reader's list.
            codes = new List<SectionPair> { new SectionPair("Вода", "л"), new SectionPair("Что-нибудь в килограммах", "кг"), new SectionPair("Кабель", "м"),  new SectionPair("Медные листы", "м2"), new SectionPair("Что нибудь сыпучее", "шт.") };
            // Rows count as duplicates by the Наименование column, which is index 0 here.
            duplicates = new int[] { System.Array.IndexOf(tags, "Наименование") };
            // The unit column is the key paired with a name, and it is the column that ChangeCell
            // fills.
            section_key_arg[1] = "Ед.изм.";
            column_settings = new MaterialColumns();
        }
        protected override void write_to_table()
        {
            write_table = new MaterialsWriteTable(Table, Elements, tags, formats, cods);
        }

        /// <summary>
        /// Builds a new handler on each event and passes it the project's Обозначение property.
        /// </summary>
        protected override void Table_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            default_values_needed = new MaterialDefaultValuesNeeded(tags, cods, Table, formats, get_property("Обозначение"));
            default_values_needed.Table_DefaultValuesNeeded(sender, e);
        }
        public MaterialsNotes(INotesCAD cad_data)
            : base(cad_data)
        {
        }
    }
}
