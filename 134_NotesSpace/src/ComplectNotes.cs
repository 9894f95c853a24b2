/*
 * Configures the shared Notes behaviour for the kits table ("Комплекты"). Set_general_arg fills in
 * the table name, the column tags, the section names with their short codes, the tag positions
 * used as duplicate keys and the column settings object. The two other overrides hand those values
 * to document-type helpers: one fills the grid and one supplies new-row defaults.
 */
using System;

using System.Collections.Generic;

using System.Windows.Forms;



namespace NotesSpace
{
    /// <summary>
    /// ОТВЕЧАЕТ за работу со Словарем и таблицей! Состав изделия, состав комплекта!!!
    /// </summary>
    public class ComplectNotes : Notes
    {



        protected override void Set_general_arg()
        {
            TableName = "Комплекты";
            // Order of tags should fit with order of columns in the notes file.
            tags = new string[5] { "Формат", "Обозначение", "Наименование", "Код_документа", "Примечание" };
            codes = new List<SectionPair>() {
                new SectionPair("Комплект монтажных частей", "КМЧ"),
                new SectionPair("Комплект сменных частей", "КСЧ"),
                new SectionPair("Комплект запасных частей", "КЗЧ"),
                new SectionPair("Комплект инструмента и принадлежностей", "КИП"),
                new SectionPair("Комплект укладок", "КУ"),
                new SectionPair("Комплект тары", "КТ")
            };
            // With the tags above these indexes are 1, 2 and 3; if a listed tag is renamed or
            // removed, Array.IndexOf returns -1 for it.
            duplicates = new int[3];
            duplicates[0] = Array.IndexOf(tags, "Обозначение");
            duplicates[1] = Array.IndexOf(tags, "Наименование");
            duplicates[2] = Array.IndexOf(tags, "Код_документа");
            section_key_arg[1] = "Код_документа";
            column_settings = new DocumentColumns();
        }



        protected override void write_to_table()
        {
            // No try/catch here, so an exception from the writer's constructor propagates to the
            // caller, unlike the DocumentsNotes version.
            write_table = new DocumentsWriteTable(Table,
                            Elements, tags, formats, cods);
        }



        protected override void Table_DefaultValuesNeeded(object sender, System.Windows.Forms.DataGridViewRowEventArgs e)
        {
            // A fresh helper is built on every event, so each new row sees the current tags, cods,
            // formats and Обозначение property value.
            default_values_needed = new DocumentDefaultValuesNeeded(tags, cods, Table, formats, get_property("Обозначение"));
            default_values_needed.Table_DefaultValuesNeeded(sender, e);
        }




        public ComplectNotes(INotesCAD cad_data) : base(cad_data)
        {
        }
    }
}
