/*
 * Configures the shared Notes behaviour for the documentation table ("Документация").
 * Set_general_arg sets the table name and column tags, a long list of document names paired with
 * their short codes, the tag positions checked for duplicates and the column settings object.
 * write_to_table builds the grid writer and reports any exception in a message box.
 * Table_DefaultValuesNeeded forwards each new-row event to a helper built from the same fields.
 * Apart from its table name and section list, it mirrors ComplectNotes.
 */
using System;

using System.Collections.Generic;

using System.Windows.Forms;



namespace NotesSpace
{
    /// <summary>
    /// ОТВЕЧАЕТ за работу со Словарем и таблицей! Документация!!!
    /// </summary>
    public class DocumentsNotes : Notes
    {



        protected override void Set_general_arg()
        {
            TableName = "Документация";
            // Order of tags should fit with order of columns in the notes file.
            tags = new string[5] { "Формат", "Обозначение", "Наименование", "Код_документа", "Примечание" };
            // Each SectionPair joins a full document name with its short code; Спецификация is
            // paired with a single-space code rather than a letter code.
            codes = new List<SectionPair>() {
                new SectionPair("Ведомость технического предложения", "ПТ"),
                new SectionPair("Ведомость технического проекта", "ТП"),
                new SectionPair("Ведомость эскизного проекта", "ЭП"),
                new SectionPair("Лист удостоверяющий", "УД"),
                new SectionPair("Лист утверждения", "ЛУ"),
                new SectionPair("Перечень элементов", "ПЭ3"),
                new SectionPair("Программа и методики государственных испытаний", "ПМ1"),
                new SectionPair("Программа и методики испытаний электрорадиоизделий иностранного производства, разрешенных для применения в изделие (шифр изделия)", "ПМ4"),
                new SectionPair("Программа и методики типовых испытаний", "ПМ2"),
                new SectionPair("Руководство оператора", "РО"),
                new SectionPair("Руководство программиста", "РП"),
                new SectionPair("Техническое задание", "ТЗ"),
                new SectionPair("Габаритный чертеж", "ГЧ"),
                new SectionPair("Электромонтажный чертеж", "МЭ"),
                new SectionPair("Схема деления", "Е1"),
                new SectionPair("Схема подключения", "Э5"),
                new SectionPair("Схема структурная", "Э1"),
                new SectionPair("Схема электрическая принципиальная", "Э3"),
                new SectionPair("Инструкция по входному контролю", "И21"),
                new SectionPair("Расчет надежности", "РР"),
                new SectionPair("Расчет показателей стойкости к специальным воздействиям", "РР2"),
                new SectionPair("Расчет стандартизации и унификации", "РР1"),
                new SectionPair("Ведомость комплектации", "Д27"),
                new SectionPair("Заключение о технологичности", "Д8"),
                new SectionPair("Комплект карт для оценки правильности применения ЭРИ", "Д4"),
                new SectionPair("Характеристика контролепригодности", "Д24"),
                new SectionPair("Ведомость комплекта монтажных частей", "ВКМЧ"),
                new SectionPair("Ведомость эксплуатационного одиночного комплекта запасных частей, инструмента, принадлежностей и материалов для обеспечения одного изделия", "ЗИ 1Э"),
                new SectionPair("Ведомость эксплуатационного одиночного комплекта инструмента", "ВКИ"),
                new SectionPair("Ведомость эксплуатационного одиночного комплекта принадлежностей", "ВКП"),
                new SectionPair("Ведомость эксплуатационных документов", "ВЭ"),
                new SectionPair("Нормы расхода предметов снабжения (эксплуатационные)", "НЭ"),
                new SectionPair("Паспорт", "ПС"),
                new SectionPair("Регламент технического обслуживания", "РО"),
                new SectionPair("Руководство по технической эксплуатации", "РЭ"),
                new SectionPair("Формуляр", "ФО"),
                new SectionPair("Этикетка (издательский)", "ЭТ"),
                new SectionPair("Сборочный чертеж", "СБ"),
                new SectionPair("Чертеж общего вида", "ВО"),
                new SectionPair("Монтажный чертеж", "МЧ"),
                new SectionPair("Теоретический чертеж", "ТЧ"),
                new SectionPair("Упаковочный чертеж", "УЧ"),
                new SectionPair("Спецификация", " "),
                new SectionPair("Ведомость спецификаций", "ВС"),
                new SectionPair("Ведомость ссылочных документов", "ВД"),
                new SectionPair("Ведомость покупных изделий", "ВП"),
                new SectionPair("Ведомость разрешения применения покупных изделий", "ВИ"),
                new SectionPair("Ведомость держателей подлинников", "ДП"),
                new SectionPair("Пояснительная записка", "ПЗ"),
                new SectionPair("Технические условия", "ТУ"),
                new SectionPair("Инструкция по настройке", "И2"),
                new SectionPair("Технические условия Лист утверждения", "ТУ-ЛУ"),
                new SectionPair("Программа и методика испытаний", "ПМ")
            };
            // Stores column positions, not names. For this tag order they come to 1, 2 and 3, and
            // any tag missing from the array would give -1.
            duplicates = new int[3];
            duplicates[0] = Array.IndexOf(tags, "Обозначение");
            duplicates[1] = Array.IndexOf(tags, "Наименование");
            duplicates[2] = Array.IndexOf(tags, "Код_документа");
            // Only the second slot of section_key_arg is set here; it names the Код_документа
            // column, the same tag that duplicates[2] points to.
            section_key_arg[1] = "Код_документа";
            // Both Notes subclasses use the same DocumentColumns settings, since their tag sets
            // are identical.
            column_settings = new DocumentColumns();
        }



        protected override void write_to_table()
        {
            // If building the writer throws, the error is caught rather than propagated, and
            // write_table keeps whatever value it held before the call.
            try
            {
                write_table = new DocumentsWriteTable(Table,
                                Elements, tags, formats, cods);
            }
            catch (Exception e)
            {
                // Only the exception message is shown; the stack trace is dropped and execution
                // continues after the box is closed.
                MessageBox.Show(e.Message);
            }
        }



        protected override void Table_DefaultValuesNeeded(object sender, System.Windows.Forms.DataGridViewRowEventArgs e)
        {
            // A new helper is created for each event, taking the Обозначение property at that
            // moment, so property changes between rows are picked up.
            default_values_needed = new DocumentDefaultValuesNeeded(tags, cods, Table, formats, get_property("Обозначение"));
            default_values_needed.Table_DefaultValuesNeeded(sender, e);
        }




        /// <summary>
        /// All table-specific setup lives in the overrides; the CAD access object is only passed on
        /// to the base class.
        /// </summary>
        public DocumentsNotes(INotesCAD cad_data) : base(cad_data)
        {
        }
    }
}
