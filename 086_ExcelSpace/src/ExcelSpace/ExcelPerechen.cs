/*
 * Fills an .xls workbook, loaded from the bundled template "perechen.xls", with configurations,
 * their sections and their elements, then saves it next to the source file. The constructor runs
 * the whole job: Initialization picks the output path and loads the template, and WriteBook lays
 * out rows sheet by sheet. WriteBook then calls write_properties and numeration to fill document
 * properties, title-block cells, sheet names and page numbers, and WriteAndClose saves the result.
 * The fields worksheet, row, count, zapisej, kol_cell and prim_cell form one write cursor shared
 * by these methods, and CloneSheet moves that cursor to a fresh continuation sheet.
 */
using ConstantSpace;
using SpisokSpace;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ExcelSpace
{
    class ExcelPerechen
    {
        /// <summary>
        /// Each entry is a configuration with a Name and a razdels list; WriteBook casts the
        /// razdels items to RazdelPerechen.
        /// </summary>
        List<Spisok> perechenConfigurations;
        FileStream fs;
        NPOI.SS.UserModel.IWorkbook workbook;
        string xml_path;
        string xls_path;

        /// <summary>
        /// Row index past which the current sheet counts as full. It is 24 for the first sheet,
        /// replaced by zapisej_two on the first CloneSheet call, and never set back.
        /// </summary>
        int zapisej = 24;
        int zapisej_two = 31;
        /// <summary>
        /// Index of the next row to write on the current sheet. Content starts at row 2 on every
        /// sheet.
        /// </summary>
        int count = 2;
        NPOI.SS.UserModel.ISheet worksheet;
        NPOI.SS.UserModel.IRow row;

        /// <summary>
        /// Rows of name/value pairs: column 0 holds the property name and column 1 its value, read
        /// through GetPropertiesByName.
        /// </summary>
        string[,] Properties;
        /// <summary>
        /// Column indexes for position, name, quantity and note. CloneSheet changes kol_cell and
        /// prim_cell to 10 and 12 for cloned continuation sheets.
        /// </summary>
        int poz_cell = 3;
        int name_cell = 6;
        int kol_cell = 11;
        int prim_cell = 14;

        /// <summary>
        /// Set in Initialization before the template is checked, so it has a value even when
        /// nothing was written.
        /// </summary>
        public string ExcelPath { get { return xls_path; } }


        /*Конструктор*/
        public ExcelPerechen(string xml_path, List<Spisok> perechenConfigurations, string[,] properties)
        {
            this.xml_path = xml_path;
            this.Properties = properties;
            this.perechenConfigurations = perechenConfigurations;
            // If the template could not be opened, workbook stays null and the constructor returns
            // without writing a file or showing an error.
            Initialization();
            if (workbook != null)
            { WriteBook(); }
            else { return; }
            // Only saving is guarded. An exception from Initialization or WriteBook reaches the
            // caller, while a failure while creating or writing the file is shown in a message
            // box.
            try { WriteAndClose(); }
            catch (Exception e) { MessageBox.Show(e.Message, "Ошибка при записи файла!", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /*Получение свойство по имени*/
        private string GetPropertiesByName(string properties_name)
        {
            // Linear scan by exact, case-sensitive name in which the first matching row wins. A
            // missing name yields an empty string, so an absent property becomes an empty cell.
            for (int i = 0; i < Properties.GetLength(0); i++)
            {
                if (Properties[i, 0].Equals(properties_name)) { return Properties[i, 1]; }
            }
            return "";
        }

        /*Задание стиля ячейки*/
        private NPOI.SS.UserModel.ICellStyle GetStyle(NPOI.SS.UserModel.ICellStyle source_cell_style, bool isBold, bool Underline, NPOI.SS.UserModel.HorizontalAlignment alignment)
        {
            // Builds a new style and font on every call instead of editing the source style, so
            // restyling one cell leaves other cells that share the source style unchanged. Each
            // call adds one style and one font to the workbook.
            NPOI.SS.UserModel.ICellStyle cell_style = workbook.CreateCellStyle();
            cell_style.CloneStyleFrom(source_cell_style);
            // Height, name and italic are copied from the source font, and bold and underline come
            // from the arguments. Other font attributes keep the new font's defaults.
            NPOI.SS.UserModel.IFont font = workbook.CreateFont();
            font.FontHeight = source_cell_style.GetFont(workbook).FontHeight;
            font.FontName = source_cell_style.GetFont(workbook).FontName;
            font.IsItalic = source_cell_style.GetFont(workbook).IsItalic;
            font.IsBold = isBold;
            font.Underline = Underline == true ? NPOI.SS.UserModel.FontUnderlineType.Single : NPOI.SS.UserModel.FontUnderlineType.None;
            cell_style.SetFont(font);
            cell_style.Alignment = alignment;
            return cell_style;
        }

        private void Initialization()
        {
            // The extension check ignores case. An input such as board.xml gives board_ПЭ3.xls in
            // the same folder, while an input already ending in .xls is itself the output path and
            // gets overwritten.
            if (!Path.GetExtension(xml_path).ToLower().Equals(".xls")) { xls_path = Path.Combine(Path.GetDirectoryName(xml_path), Path.GetFileNameWithoutExtension(xml_path) + "_ПЭ3.xls"); }
            else { xls_path = xml_path; }

            VedomostResource.PerechenTemplate template = new VedomostResource.PerechenTemplate("perechen.xls");
            // A null stream leaves workbook null, which the constructor checks before writing.
            if (template.FileStrim == null) { return; }
            workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(template.FileStrim);
            // The template stream is closed once HSSFWorkbook has read it, because the output goes
            // to a separate file.
            template.FileStrim.Close();
        }

        /// <summary>
        /// Word-wraps str into lines of at most w characters, keeping each entry of
        /// Constants.standarts_names on the same line as the word after it. Words are split on
        /// single spaces and packed greedily, and every line except the last keeps a trailing
        /// space. Example with w = 6 and "a bb ccc dd": "a bb" fits, but adding "ccc" makes 8, so
        /// the result is "a bb " and "ccc dd".
        /// </summary>
        private string[] razbivka_name(string str, int w)
        {
            for (int i = 0; i < Constants.standarts_names.Length; i++)
            {
                // Dropping the space after a standard name joins it with the next word into one
                // token, so no line break can fall between them. The space is put back at the end.
                str = str.Replace(Constants.standarts_names[i] + " ", Constants.standarts_names[i]);
            }

            List<string> l = new List<string>();
            string[] otvet;
            l.Clear();
            string[] input = str.Trim().Split(' ');
            int mass_size = input.Length;
            if (mass_size == 0) { return new string[] { "" }; }
            string buf = input[0];
            // Text that already fits, or a single word, comes back untrimmed as one line, even
            // when that word is longer than w.
            if ((str.Length <= w) | (input.Length == 1)) { otvet = new string[1]; otvet[0] = str; }
            else
            {
                for (int i = 1; i < mass_size; i++)
                {
                    // A word that would push the line past w starts a new line, and a single word
                    // longer than w gets its own line unsplit.
                    if ((buf + " " + input[i]).Length > w) { l.Add(buf); buf = input[i]; }
                    else { buf = buf + " " + input[i]; }
                }
                l.Add(buf);

                otvet = new string[l.Count];
                for (int i = 0; i < l.Count; i++)
                { if (i == l.Count - 1) { otvet[i] = l[i]; } else { otvet[i] = l[i] + " "; } }
            }

            // Restores the removed spaces: in each line, only the first standard name found gets a
            // space added after every occurrence. Widths were measured without these spaces, so a
            // line can end up longer than w.
            for (int i = 0; i < otvet.Length; i++)
            {
                for (int j = 0; j < Constants.standarts_names.Length; j++)
                {
                    if (otvet[i].IndexOf(Constants.standarts_names[j]) != -1)
                    {
                        otvet[i] = otvet[i].Replace(Constants.standarts_names[j], Constants.standarts_names[j] + " ");
                        break;
                    }
                }
            }
            return otvet;
        }

        /// <summary>
        /// Starts a continuation page by appending a copy of template sheet 1 and moving the cursor
        /// to row 2 of that copy. It also switches the page limit and the quantity and note columns
        /// to the continuation layout. Template sheet 1 has to stay at index 1 until WriteBook
        /// removes it at the end.
        /// </summary>
        private void CloneSheet()
        {
            worksheet = workbook.CloneSheet(1);
            zapisej = zapisej_two;
            kol_cell = 10;
            prim_cell = 12;
            count = 2;
            row = worksheet.GetRow(count);
        }

        private void WriteBook()
        {
            // Writing starts on the first template sheet, and every later page comes from
            // CloneSheet.
            worksheet = workbook.GetSheetAt(0);
            for (int i = 0; i < perechenConfigurations.Count; i++)
            {
                // The second configuration always opens a new page headed by the variable-data
                // title at row 2, with its own heading two rows lower, at row 4.
                if (i == 1)
                {
                    CloneSheet();
                    row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, true, true, NPOI.SS.UserModel.HorizontalAlignment.Center);
                    row.GetCell(name_cell).SetCellValue("Переменные данные для исполнений");
                    count += 2;
                    row = worksheet.GetRow(count);
                }
                row = worksheet.GetRow(count);
                // A configuration heading needs at least six rows left. On the first sheet, with a
                // limit of 24, a count of 19 or more moves the heading to a new page.
                if (count > zapisej - 6) { CloneSheet(); }
                row = worksheet.GetRow(count);
                row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, true, true, NPOI.SS.UserModel.HorizontalAlignment.Center);
                row.GetCell(name_cell).SetCellValue(GetPropertiesByName("Обозначение") + perechenConfigurations[i].Name);

                // A configuration name containing "00" is shown as the designation alone, without
                // the name.
                if (perechenConfigurations[i].Name.IndexOf("00") != -1)
                { row.GetCell(name_cell).SetCellValue(GetPropertiesByName("Обозначение")); }

                count += 2;
                // For this name the cursor returns to row 2, so the next section title is written
                // from row 2 of the current sheet over what was there, including the heading when
                // it sat at row 2.
                if (perechenConfigurations[i].Name.Equals("Конфигурация по-умолчанию")) { count = 2; }

                List<Spisok> razdels = perechenConfigurations[i].razdels;
                for (int j = 0; j < razdels.Count; j++)
                {
                    RazdelPerechen razdel = (RazdelPerechen)razdels[j];
                    // Section titles wrap at 50 characters. A title that would cross zapisej - 2
                    // moves whole to a new page, so it is never split across pages.
                    string[] name_parts = razbivka_name(razdel.Name, 50);
                    if (count + name_parts.Length > (zapisej - 2)) { CloneSheet(); }
                    for (int k = 0; k < name_parts.Length; k++)
                    {
                        row = worksheet.GetRow(count);
                        row.GetCell(name_cell).SetCellValue(name_parts[k]);
                        row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, true, false, NPOI.SS.UserModel.HorizontalAlignment.Center); count++;
                    }
                    // One blank row separates a section title from its elements.
                    count++;
                    for (int k = 0; k < razdel.elements.Count; k++)
                    {
                        row = worksheet.GetRow(count);
                        // Each element is a row of strings indexed by the position of an attribute
                        // name in XMLConstants.tags_attributes, so these lookups follow that
                        // array's order. Quantity and note use kol_cell and prim_cell, which
                        // differ between the first and continuation sheets.
                        row.GetCell(poz_cell).SetCellValue(razdel.elements[k][Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")]);
                        row.GetCell(kol_cell).SetCellValue(razdel.elements[k][Array.IndexOf(XMLConstants.tags_attributes, "Количество")]);
                        row.GetCell(prim_cell).SetCellValue(razdel.elements[k][Array.IndexOf(XMLConstants.tags_attributes, "Перв.Примен.")]);

                        string name = (razdel.elements[k][Array.IndexOf(XMLConstants.tags_attributes, "Наименование")] + " " + razdel.elements[k][Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")]).Trim();
                        // When Fitted is exactly "0", the text becomes "Не устанавливать" instead
                        // of name and designation, but position, quantity and note are still
                        // written above.
                        if (razdel.elements[k][Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals("0")) { name = "Не устанавливать"; }
                        // Element text wraps at 55 characters, one row per line.
                        string[] elmnt_row = razbivka_name(name, 55);

                        for (int l = 0; l < elmnt_row.Length; l++)
                        {
                            row = worksheet.GetRow(count);
                            row.GetCell(name_cell).SetCellValue(elmnt_row[l]);
                            row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, false, false, NPOI.SS.UserModel.HorizontalAlignment.Left);
                            count++;
                        }

                        // The page-full check runs only after an element that is not the last of
                        // its section. The last element gets a blank row instead, and the next
                        // section title's own check decides any page break.
                        if (k == (razdel.elements.Count - 1)) { count++; }
                        else if (count > zapisej)
                        {
                            // On a new page the section title is repeated unwrapped at row 2, and
                            // elements continue from row 4.
                            CloneSheet();
                            row = worksheet.GetRow(count);
                            row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, true, false, NPOI.SS.UserModel.HorizontalAlignment.Center);
                            row.GetCell(name_cell).SetCellValue(razdel.Name);
                            count += 2;
                        }
                    }
                }
            }

            // Appends a copy of template sheet 2 as the last page. After the first removal the
            // former sheet 2 shifts to index 1, so removing index 1 twice deletes both template
            // sheets. That leaves the first page, the continuation clones and this copy at the
            // end.
            worksheet = workbook.CloneSheet(2);
            workbook.RemoveSheetAt(1);
            workbook.RemoveSheetAt(1);

            workbook.SetActiveSheet(0);
            // Both calls rely on the final sheet order, because numeration treats the last sheet
            // as the change-registration page.
            write_properties();
            numeration();
        }

        //Записываем свойства документа
        private void write_properties()
        {
            // The extractor serves only to reach the workbook's DocumentSummaryInformation, whose
            // custom properties are then replaced by the table below.
            NPOI.POIOLE2TextExtractor extractor = new NPOI.HSSF.Extractor.ExcelExtractor((NPOI.HSSF.UserModel.HSSFWorkbook)workbook);
            NPOI.HPSF.DocumentSummaryInformation doc_info = extractor.DocSummaryInformation;

            NPOI.HPSF.CustomProperties properties = new NPOI.HPSF.CustomProperties();
            // Names sit in column 0 and values in column 1. п_Разраб and п_Пров each appear twice,
            // first with the _Р values and later with their own, and the pairs are put in table
            // order.
            string[,] properties_write = new string[,] {
                { "Вид_документа","Перечень элементов"},
                { "Код_документа","ПЭ3"},
                { "Раздел","Документация"},
                { "Обозначение",GetPropertiesByName("Обозначение") },
                { "Наименование",GetPropertiesByName("Наименование")},
                { "Проект",GetPropertiesByName("Проект")},
                { "Перв.Примен.",GetPropertiesByName("Обозначение") },
                {"п_Разраб",GetPropertiesByName("п_Разраб_Р") },
                {"п_Пров",GetPropertiesByName("п_Пров_Р") },


                { "Тип_документа","Рабочая документация" },
                { "Литера",GetPropertiesByName("Литера")},
                { "Литера2",GetPropertiesByName("Литера2") },
                { "Литера3",GetPropertiesByName("Литера3") },
                { "п_Доп_графа",GetPropertiesByName("п_Доп_графа") },
                { "п_Доп_графа_Р",GetPropertiesByName("п_Доп_графа_Р") },
                { "п_Н_контр",GetPropertiesByName("п_Н_контр") },
                { "п_Н_контр_Р",GetPropertiesByName("п_Н_контр_Р") },
                { "п_Пров",GetPropertiesByName("п_Пров") },
                { "п_Пров_Р",GetPropertiesByName("п_Пров_Р") },
                { "п_Т_Контр",GetPropertiesByName("п_Т_Контр") },
                { "п_Разраб",GetPropertiesByName("п_Разраб") },
                { "п_Разраб_Р",GetPropertiesByName("п_Разраб_Р") },
                { "п_Утв",GetPropertiesByName("п_Утв") },
                { "п_Утв_Р",GetPropertiesByName("п_Утв_Р") }
            };
            for (int i = 0; i < properties_write.GetLength(0); i++)
            { properties.Put(properties_write[i, 0], properties_write[i, 1]); }
            doc_info.CustomProperties = properties;
        }

        private void numeration()
        {
            // Sheets fall into three kinds by index: 0 is the first page, the last one is the
            // change-registration page, and any in between are continuation pages. Each kind has
            // its own fixed cells for the title block.
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                worksheet = workbook.GetSheetAt(i);
                if (i == 0) //Первая страница
                {
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(GetPropertiesByName("Проект"));
                    row = worksheet.GetRow(29);
                    row.GetCell(9).SetCellValue(GetPropertiesByName("Обозначение") + "ПЭ3");
                    row = worksheet.GetRow(0);
                    row.GetCell(2).SetCellValue(GetPropertiesByName("Обозначение"));
                    row = worksheet.GetRow(32);
                    row.GetCell(9).SetCellValue(GetPropertiesByName("Наименование"));
                    row = worksheet.GetRow(33);
                    row.GetCell(13).SetCellValue(GetPropertiesByName("Литера"));
                    row = worksheet.GetRow(33);
                    row.GetCell(14).SetCellValue(GetPropertiesByName("Литера2"));
                    row = worksheet.GetRow(33);
                    row.GetCell(15).SetCellValue(GetPropertiesByName("Литера3"));
                    row = worksheet.GetRow(35);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("п_Н_контр_Р"));

                    row = worksheet.GetRow(36);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("п_Утв_Р"));
                    row = worksheet.GetRow(34);
                    row.GetCell(3).SetCellValue(GetPropertiesByName("Характер_работы"));
                    row = worksheet.GetRow(34);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("п_Доп_графа_Р"));
                    row = worksheet.GetRow(32);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("п_Разраб_Р"));
                    row = worksheet.GetRow(33);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("п_Пров_Р"));
                    row = worksheet.GetRow(30);
                    row.GetCell(3).SetCellValue(GetPropertiesByName("Порядковый_номер_изменения_ПЭ3"));
                    row = worksheet.GetRow(30);
                    row.GetCell(4).SetCellValue(GetPropertiesByName("Указания_изменение_ПЭ3"));
                    row = worksheet.GetRow(30);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("Номер_документа_изменение_ПЭ3"));
                    row = worksheet.GetRow(30);
                    row.GetCell(8).SetCellValue(GetPropertiesByName("Дата_изменения_ПЭ3"));
                    row = worksheet.GetRow(33);

                    workbook.SetSheetName(i, GetPropertiesByName("Обозначение") + ". Первый лист.");
                }
                else if (i > 0 & i < (workbook.NumberOfSheets - 1))
                {
                    // Continuation pages show and are named by their 1-based number, i + 1, so
                    // index 1 shows 2.
                    row = worksheet.GetRow(35);
                    row.GetCell(15).SetCellValue((i + 1) + "");
                    row = worksheet.GetRow(33);
                    row.GetCell(9).SetCellValue(GetPropertiesByName("Обозначение") + "ПЭ3");
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(GetPropertiesByName("Проект"));

                    row = worksheet.GetRow(34);
                    row.GetCell(3).SetCellValue(GetPropertiesByName("Порядковый_номер_изменения_ПЭ3"));
                    row = worksheet.GetRow(34);
                    row.GetCell(4).SetCellValue(GetPropertiesByName("Указания_изменение_ПЭ3"));
                    row = worksheet.GetRow(34);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("Номер_документа_изменение_ПЭ3"));
                    row = worksheet.GetRow(34);
                    row.GetCell(8).SetCellValue(GetPropertiesByName("Дата_изменения_ПЭ3"));
                    workbook.SetSheetName(i, (i + 1) + "");
                }
                else
                {
                    // The last sheet holds the same fields in different columns and gets a page
                    // number even if it is removed below.
                    row = worksheet.GetRow(35);
                    row.GetCell(18).SetCellValue((i + 1) + "");
                    row = worksheet.GetRow(33);
                    row.GetCell(11).SetCellValue(GetPropertiesByName("Обозначение") + "ПЭ3");
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(GetPropertiesByName("Проект"));

                    row = worksheet.GetRow(34);
                    row.GetCell(3).SetCellValue(GetPropertiesByName("Порядковый_номер_изменения_ПЭ3"));
                    row = worksheet.GetRow(34);
                    row.GetCell(4).SetCellValue(GetPropertiesByName("Указания_изменение_ПЭ3"));
                    row = worksheet.GetRow(34);
                    row.GetCell(6).SetCellValue(GetPropertiesByName("Номер_документа_изменение_ПЭ3"));
                    row = worksheet.GetRow(34);
                    row.GetCell(10).SetCellValue(GetPropertiesByName("Дата_изменения_ПЭ3"));
                    workbook.SetSheetName(i, "Лист регистрации изменений.");

                    // The change-record row is filled only when the change instruction is exactly
                    // "Все". A date property that does not parse as a date is written as it stands.
                    if (GetPropertiesByName("Указания_изменение_ПЭ3").Equals("Все"))
                    {
                        row = worksheet.GetRow(5);
                        row.GetCell(3).SetCellValue(GetPropertiesByName("Указания_изменение_ПЭ3"));
                        row.GetCell(7).SetCellValue(GetPropertiesByName("Порядковый_номер_изменения_ПЭ3"));
                        row.GetCell(13).SetCellValue("-");
                        row.GetCell(14).SetCellValue(GetPropertiesByName("Номер_документа_изменение_ПЭ3"));
                        // TryParse uses the current culture, and a parsed date is written as day,
                        // month and two-digit year.
                        DateTime change_date;
                        string change_date_text = GetPropertiesByName("Дата_изменения_ПЭ3");
                        row.GetCell(17).SetCellValue(DateTime.TryParse(change_date_text, out change_date) ? change_date.ToString("dd.MM.yy") : change_date_text);
                    }
                    break;
                }
            }
            // With two sheets, the registration page is dropped and one first-page cell is
            // cleared. With three, the registration page at index 2 is dropped, so it is kept only
            // when there are four or more sheets. Example: with no configurations, only the first
            // page and the registration copy exist, and a single sheet remains.
            if (workbook.NumberOfSheets == 2)
            {
                worksheet = workbook.GetSheetAt(0);
                row = worksheet.GetRow(33);
                row.GetCell(16).SetCellValue("");
                workbook.RemoveSheetAt(1);
            }
            if (workbook.NumberOfSheets == 3) { workbook.RemoveSheetAt(2); }

            //Ставим количество страниц в титульном//
            worksheet = workbook.GetSheetAt(0);
            row = worksheet.GetRow(33);
            // The total is counted after any removal, so three sheets become two and the first
            // page shows 2.
            row.GetCell(17).SetCellValue(workbook.NumberOfSheets);

            workbook.SetActiveSheet(0);
        }

        private void WriteAndClose()
        {
            // File.Create creates or truncates the output file. An exception from here or from
            // Write reaches the constructor's message box.
            fs = File.Create(xls_path);
            workbook.Write(fs);
            fs.Close();
        }
    }
}
