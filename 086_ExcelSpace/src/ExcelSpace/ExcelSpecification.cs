/*
 * Builds a specification spreadsheet from SP data: it loads an .xls template, fills its rows and
 * saves the result at the given path with an .xls extension. The constructor runs the whole job.
 * Initialization loads the template workbook, WriteBook walks each specification's configurations,
 * sections, subsections and elements, and WriteAndClose saves the file. The writers share the
 * fields worksheet, row, count (the next row to fill) and zapisej (the row limit of the current
 * sheet). Each writer advances count and calls clonesheet to start a fresh continuation sheet when
 * the next block will not fit. After filling, the spare template sheets are dropped, document
 * properties are set and numeration fills the title blocks, sheet numbers and names.
 */
using ConstantSpace;
using NPOI;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Extractor;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using SpisokSpace;
using Sort;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VedomostResource;

namespace ExcelSpace
{
    /// <summary>
    /// Every write calls GetRow and GetCell directly, so the template must already contain each row
    /// and cell written here; NPOI returns null for missing ones.
    /// </summary>
    class ExcelSpecification
    {
        /// <summary>
        /// Конфигурации с разделами, элментами, подразделами и т.д.
        /// </summary>
        private SP[] specif;

        /// <summary>
        /// Путь к excel-файлу.
        /// </summary>
        private string xls_path;
        /// <summary>
        /// Имя excel-файла.
        /// </summary>
        public string ExcelPath { get { return xls_path; } }
        /// <summary>
        /// Область excel-документа.
        /// </summary>
        private IWorkbook workbook;
        /// <summary>
        /// Файлстрим, используемый для записи файла.
        /// </summary>
        private FileStream filestream;

        /// <summary>
        /// Определение, помещается ли спецификация на одном листе или нужно добавлять доп. лист при сворачивании.
        /// </summary>
        private bool itsOne = true;

        /// <summary>
        /// Row limit of the current sheet: a block fits only while its last row stays below this
        /// index. It is 26 on the first sheet and becomes zapisej_two (33) once clonesheet moves to
        /// a continuation sheet, which has more free rows.
        /// </summary>
        int zapisej = 26;
        int zapisej_two = 33;


        /// <summary>
        /// Also scales the page-fit thresholds in WriteBook, where it is multiplied by 3 for a
        /// configuration title and by 2 for a subsection block.
        /// </summary>
        int razdel_rows_count = 2; // Количество полных строк, которые занимает заголовок раздела.

        /// <summary>
        /// Row index 2 is the first data row of every sheet, and clonesheet resets the counter to
        /// it.
        /// </summary>
        int count = 2; // Счетчик для отсчёта границ заполнения таблицы.

        /// <summary>
        /// Формат.
        /// </summary>
        private int format_cell = 3;
        /// <summary>
        /// Позиция.
        /// </summary>
        private int poz_cell = 6;
        /// <summary>
        /// Обозначение.
        /// </summary>
        private int obozn_cell = 8;
        /// <summary>
        /// Наименование.
        /// </summary>
        private int name_cell = 13;
        /// <summary>
        /// Количество.
        /// </summary>
        private int kol_cell = 19;
        /// <summary>
        /// Примечание.
        /// </summary>
        private int prim_cell = 20;


        /// <summary>
        /// Стиль текущей ячейки.
        /// </summary>
        private ICellStyle current_style;
        /// <summary>
        /// Стиль строки.
        /// </summary>
        private ICellStyle current_cell_style;

        /// <summary>
        /// Текущий лист.
        /// </summary>
        ISheet worksheet;

        /// <summary>
        /// Текущая ячейка.
        /// </summary>
        private IRow row;

        /// <summary>
        /// Имя текущей конфигурации.
        /// </summary>
        private string current_config_name;

        /// <summary>
        /// Метод, убирающий стандарты из имени их элементов в конфигурациях групп.
        /// </summary>
        /// <param name="name">Имя, из которого удаляются стандарты.</param>
        /// <returns></returns>
        private string replace_standart_name(string name)
        {
            // Removes from the name whatever St_Izd reports as FullStandartName and
            // SmallNameDevice; write_element uses this only inside standard-group sections with
            // several elements.
            St_Izd st_izd = null;
            st_izd = new St_Izd(name);
            // Each removal is skipped when that part is null or empty, because string.Replace
            // throws for a null or empty old value.
            name = string.IsNullOrEmpty(st_izd.FullStandartName) ? name : name.Replace(st_izd.FullStandartName, "");
            name = string.IsNullOrEmpty(st_izd.SmallNameDevice) ? name : name.Replace(st_izd.SmallNameDevice, "");
            return name;
        }

        /// <summary>
        /// Метод получения стиля ячейки.
        /// </summary>
        /// <param name="source_cell_style">Стиль, из которого берется основа.</param>
        /// <param name="isBold">Полужирный?</param>
        /// <param name="Underline">Подчеркивание?</param>
        /// <param name="alignment">Выравнивание?</param>
        /// <returns></returns>
        private ICellStyle GetStyle(ICellStyle source_cell_style, bool isBold, bool Underline, HorizontalAlignment alignment)
        {
            // Every call adds a new style and a new font to the workbook and leaves the source
            // style unchanged, so the result can be assigned to one cell without restyling other
            // cells that share the template style.
            ICellStyle _cell_style = workbook.CreateCellStyle();
            _cell_style.CloneStyleFrom(source_cell_style);
            IFont font = workbook.CreateFont();
            // Only the font name, height and italic flag are copied from the source font; bold and
            // underline come from the arguments.
            font.FontName = source_cell_style.GetFont(workbook).FontName;
            font.FontHeight = source_cell_style.GetFont(workbook).FontHeight;
            font.IsItalic = source_cell_style.GetFont(workbook).IsItalic;
            font.IsBold = isBold;
            font.Underline = Underline ? FontUnderlineType.Single : FontUnderlineType.None; 
            _cell_style.SetFont(font);
            _cell_style.Alignment = alignment;
            return _cell_style;
        }

        /// <summary>
        /// Метод инициализации документа, установок размеров страниц.
        /// </summary>
        private void Initialization()
        {
            // Any other extension, or none, is replaced by .xls because the workbook is written in
            // the binary HSSF format; for example, spec.xml becomes spec.xls in the same folder.
            if (Path.GetExtension(xls_path).ToLower().Equals(".xls") == false)
            {
                xls_path = Path.Combine(Path.GetDirectoryName(xls_path), Path.GetFileNameWithoutExtension(xls_path) + ".xls");
            }
            SpecificationTemplate specTemplate = new SpecificationTemplate("specification.xls");
            // If the template stream cannot be opened, workbook stays null and the constructor
            // stops without writing anything.
            if (specTemplate.FileStrim == null) { return; }
            // Template sheets: 0 is the first page, 1 is the blank continuation page that
            // clonesheet copies, and 2 is copied at the end of WriteBook and later named as the
            // change registration sheet.
            workbook = new HSSFWorkbook(specTemplate.FileStrim);
            // The stream is needed only while the workbook is read, so it is closed right away.
            specTemplate.FileStrim.Close();
        }

        /// <summary>
        /// Метод клонирования листа.
        /// </summary>
        private void clonesheet()
        {
            // Sheet 1 is never filled itself, so cloning it gives an empty continuation page
            // appended after all existing sheets. It becomes the current sheet, writing restarts
            // at row 2 and the limit switches to the larger value. Callers write any repeated
            // headers themselves after this call.
            worksheet = workbook.CloneSheet(1);
            count = 2;
            zapisej = zapisej_two;
        }

        /// <summary>
        /// Метод разбивки имени элемента на строки по ширине листа.
        /// </summary>
        /// <param name="s">Имя конфигурации.</param>
        /// <param name="z">Количество символов в строке.</param>
        /// <returns></returns>
        private string[] razbivka_name(string s, int z)
        {
            string[] str;
            List<string> s_list = new List<string>();
            string[] record;

            // Each standard name is joined to the next word by dropping the space after it, so the
            // split below keeps the two on one line; the space is put back at the end.
            for (int i = 0; i < Constants.standarts_names.Length; i++)
            {
                s = s.Replace(Constants.standarts_names[i] + " ", Constants.standarts_names[i]);
            }

            s_list.Clear();
            record = s.Trim().Split(' ');
            int count = record.Length;
            if (count == 0)
            {
                return new string[] { "" };
            }
            string s_temp = record[0];
            // Text that already fits in z characters, or has no space to break at, is returned as
            // one untrimmed line, even when it is longer than z.
            if (s.Length <= z | record.Length == 1)
            {
                str = new string[1];
                str[0] = s;
            }
            else
            {
                // Greedy wrap: words join the current line while the joined length stays at most
                // z. Example with z = 9 and "aaaa bbbb cccc": "aaaa bbbb" is 9 long and fits,
                // adding "cccc" makes 14, so the lines are "aaaa bbbb " and "cccc". A single word
                // longer than z still gets its own line.
                for (int i = 1; i < count; i++)
                {
                    if ((s_temp + " " + record[i]).Length > z)
                    {
                        s_list.Add(s_temp);
                        s_temp = record[i];
                    }
                    else
                    {
                        s_temp = s_temp + " " + record[i];
                    }
                }
                s_list.Add(s_temp);
                str = new string[s_list.Count];
                for (int i = 0; i < s_list.Count; i++)
                {
                    // Every line but the last keeps a trailing space, so concatenating the lines
                    // restores the spaces between words.
                    if (i == s_list.Count - 1)
                    {
                        str[i] = s_list[i];
                    }
                    else
                    {
                        str[i] = s_list[i] + " ";
                    }
                }

            }
            // On each line only the first standard name found gets its space back, at every
            // occurrence on that line; a name that ended the text gains a trailing space.
            for (int i = 0; i < str.Length; i++)
            {
                for (int j = 0; j < Constants.standarts_names.Length; j++)
                {
                    if (str[i].IndexOf(Constants.standarts_names[j]) != -1)
                    {
                        str[i] = str[i].Replace(Constants.standarts_names[j], Constants.standarts_names[j] + " ");
                        break;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Метод записи названия раздела в спецификацию.
        /// </summary>
        /// <param name="name_razdel">Имя раздела.</param>
        /// <param name="element">Элемент списка с именем раздела.</param>
        private void write_razdel_name(string name_razdel, string[] element)
        {
            // The title moves to a new sheet unless the title, razdel_rows_count spare rows and
            // the wrapped name of the first element all fit. With count 20, a one-line title and a
            // two-line name: 20 + 1 + 2 + 2 = 25, which is not above 26, so the title stays on the
            // first sheet.
            string[] strs = razbivka_name(name_razdel, 28); // разбивка раздела
            // если следующей записи не уместится, то добавляем новый лист
            if (count + strs.Length + razdel_rows_count + razbivka_name(element[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")], 26).Length > zapisej)
            {
                clonesheet();
            }
            // Title lines go into the name column with current_style, which WriteBook sets before
            // each section.
            for (int j = 0; j < strs.Length; j++)
            {
                row = worksheet.GetRow(count);
                row.GetCell(name_cell).SetCellValue(strs[j]);
                row.GetCell(name_cell).CellStyle = current_style;
                count++;
            }
            // Titles listed in Constants.podrazdel_spec_name get one extra blank row below them.
            if (Array.IndexOf(Constants.podrazdel_spec_name, name_razdel) != -1){
                count++;
            }
        }

        /// <summary>
        /// Метод записи раздела, за исключением проверок того, записывается ли документация и стандарты.
        /// </summary>
        /// <param name="name_razdel">Имя раздела.</param>
        /// <param name="elements">Список элементов раздела.</param>
        private void write_razdel(string name_razdel, List<string[]> elements)
        {
            // An empty section writes nothing, not even its title, and leaves count unchanged.
            if (elements.Count == 0) { return; }
            // A standard-group section with a single element gets no title row; only that
            // element's wrapped name is checked against the limit. This matches write_element,
            // which keeps the full standard name in that case.
            if (Constants.standart_groups.Contains(name_razdel) & (elements.Count == 1))
            {
                if (razbivka_name(elements[0][Array.IndexOf(XMLConstants.tags_attributes, "Наименование")], 26).Length + count > zapisej)
                {
                    clonesheet();
                }
            }
            else
            {
                write_razdel_name(name_razdel, elements[0]);
            }
            // write_element leaves count on the last row it used, so the increment here moves to
            // the next free row.
            for (int j = 0; j < elements.Count;j++ )
            {
                write_element(name_razdel, elements[j], elements.Count);
                count++;
            }
            // One blank row always follows a section; the further Constants.air rows are added
            // only when count is above 3 at this point.
            count++;
            if (count <= 3)
            {
                return;
            }
            count += Constants.air;
        }

        /// <summary>
        /// Метод записи строк примечания, которые не поместились на эту страницу.
        /// </summary>
        /// <param name="element">Элемент.</param>
        /// <param name="primech">Оставшиеся примечания.</param>
        /// <param name="name_razdel">Имя раздела.</param>
        private void write_long_primech(string[] element, string[] primech, string name_razdel)
        {
            // Continues an element's note on a fresh sheet. The section title and the element's
            // name (or "Не устанавливать" for an unfitted element) are repeated, and the remaining
            // note lines start on the same row as the name. Format, designation, quantity and
            // position are not repeated.
            clonesheet();
            write_razdel_name(name_razdel, element);
            string name = element[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")];
            if (element[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals("0"))
            {
                name = @"Не устанавливать";
            }
            string[] name_split = razbivka_name(name, 26);
            for (int i = 0; i < name_split.Length; i++)
            {
                // Name lines are written at count + i without moving count; count is advanced once
                // at the end.
                row = worksheet.GetRow(count + i);
                row.GetCell(name_cell).SetCellValue(name_split[i]);
                current_cell_style = GetStyle(row.GetCell(name_cell).CellStyle, false, false, HorizontalAlignment.Left);
            }
            int prim_count_for_pos = primech.Length;
            if (primech != null)
            {
                for (int i = 0; i < primech.Length; i++)
                {
                    // If the notes still pass the row limit, the rest goes to yet another sheet by
                    // recursion, which sets count itself, and this call returns.
                    if (count + i >= zapisej)
                    {
                        string[] primech_mini = new string[primech.Length - i];
                        Array.Copy(primech, i, primech_mini, 0, primech_mini.Length);
                        write_long_primech(element, primech_mini, name_razdel);
                        prim_count_for_pos = primech.Length - i;
                        return;
                    }
                    row = worksheet.GetRow(count + i);
                    primech[i] = primech[i].Trim();
                    row.GetCell(prim_cell).SetCellValue(primech[i]);
                }
            }
            // count ends on the last row used by the taller column, name or notes; the caller then
            // adds one.
            if (name_split.Length >= primech.Length)
            {
                count += name_split.Length - 1;
            }
            else
            {
                count += prim_count_for_pos - 1;
            }
        }

        /// <summary>
        /// Метод записи элемента.
        /// </summary>
        /// <param name="name_razdel">Имя раздела.</param>
        /// <param name="element">Элемент.</param>
        private void write_element(string name_razdel, string[] element, int count_razdel)
        {
            // инициализация строк
            string name_elemet_proect // наименование элемента
                = element[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")];
            // The note column combines the designators, with a space added after each comma, and
            // the element's own trimmed note, joined by a space.
            string primech = element[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")].Replace(",", ", ") 
                + " " + element[Array.IndexOf(XMLConstants.tags_attributes, "Примечание")].Trim(); // записывает примечание
            //  если группа Стандарты, то убираем из наименования название стандарта 
            if (Constants.standart_groups.Contains(name_razdel) && count_razdel > 1)
            {
                // Inside a standard-group section of several elements, the standard's name is
                // stripped from each element name.
                name_elemet_proect = replace_standart_name(name_elemet_proect);
            }
            // An element with Fitted equal to "0" is listed as "Не устанавливать" and gets "-" in
            // the position column.
            if (element[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals("0"))
            {
                name_elemet_proect = @"Не устанавливать";
            }
            string[] name_split = razbivka_name(name_elemet_proect, 26);


            // Проверяем, будет ли записываться имя элемента. Если нет, то добавляем ещё один лист.

            if (name_split.Length + count > zapisej)
            {
                // If the wrapped name would pass the limit, the element starts a new sheet and its
                // section title is repeated there. With limit 26 and count 24, a two-line name
                // gives 26, which is not above the limit, so it fits in rows 24 and 25.
                clonesheet();
                write_razdel_name(name_razdel, element);
            }
            row = worksheet.GetRow(count);
            // Single-value columns are filled only on the element's first row; the designation
            // cell holds the designation followed by the document code.
            row.GetCell(format_cell).SetCellValue(element[Array.IndexOf(XMLConstants.tags_attributes, "Формат")]);
            row.GetCell(obozn_cell).SetCellValue(element[Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")] + element[Array.IndexOf(XMLConstants.tags_attributes, "Код_документа")]);
            row.GetCell(kol_cell).SetCellValue(element[Array.IndexOf(XMLConstants.tags_attributes, "Количество")]);
            // Entries of the documentation section show no quantity.
            if (element[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")].Equals(@"Документация"))
            {
                row.GetCell(kol_cell).SetCellValue("");
            }
            row.GetCell(poz_cell).SetCellValue(element[Array.IndexOf(XMLConstants.tags_attributes, "Позиция")]);
            if (element[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals("0"))
            {
                row.GetCell(poz_cell).SetCellValue("-");
            }
            // Записываем название в ячейку
            for (int j = 0; j < name_split.Length; j++)
            {
                row = worksheet.GetRow(count + j);
                row.GetCell(name_cell).SetCellValue(name_split[j]);
                current_cell_style = GetStyle(row.GetCell(name_cell).CellStyle, false, false, HorizontalAlignment.Left);
            }

            string[] primech_mas = null;
            int prim_count_for_pos;
            // Notes wrap at 14 characters, against 26 for names.
            primech_mas = razbivka_name(primech, 14);
            prim_count_for_pos = primech_mas.Length;
            if (primech_mas != null)
            {
                for (int i = 0; i < primech_mas.Length; i++)
                {
                    // Note lines use >= where the name check uses >. With limit 26 and count 24, a
                    // three-line note writes rows 24 and 25 and sends its third line to
                    // write_long_primech, after which this method returns without changing count.
                    if (count + i >= zapisej)
                    {
                        string[] primech_mini = new string[primech_mas.Length - i];
                        Array.Copy(primech_mas, i, primech_mini, 0, primech_mini.Length);
                        write_long_primech(element, primech_mini, name_razdel);
                        prim_count_for_pos = primech_mas.Length - i;
                        return;
                    }
                    row = worksheet.GetRow(count + i);
                    primech_mas[i] = primech_mas[i].Trim();
                    row.GetCell(prim_cell).SetCellValue(primech_mas[i]);
                }
            }
            // As in write_long_primech, count ends on the element's last used row, and
            // write_razdel adds one after each element.
            if (name_split.Length >= primech_mas.Length)
            {
                count += name_split.Length - 1;
            }
            else
            {
                count += prim_count_for_pos - 1;
            }

        }

        /// <summary>
        /// Метод удаления объединенных ячеек.
        /// </summary>
        private void RemoveMergedRegion()
        {
            // удаление объединенных ячеек
            CellRangeAddress region;
            // Clears the template's merged blocks in row 2, columns 8–12 and 13–18, so the caller
            // can merge columns 8–18 into one header cell. Both regions are first added, then
            // every merged region whose A1 text equals either one ("I3:M3" or "N3:S3") is removed,
            // so the added copies and any identical template merges all go.
            CellRangeAddress region_test = new CellRangeAddress(2, 2, 8, 12);
            CellRangeAddress region_test2 = new CellRangeAddress(2, 2, 13, 18);
            worksheet.AddMergedRegion(region_test);
            worksheet.AddMergedRegion(region_test2);
            region_test.FormatAsString();
            for (int i = 0; i < worksheet.NumMergedRegions; i++)
            {
                region = worksheet.GetMergedRegion(i);
                if (region.FormatAsString().Equals(region_test.FormatAsString()) | region.FormatAsString().Equals(region_test2.FormatAsString()))
                {
                    worksheet.RemoveMergedRegion(i);
                    // A removal shifts later regions down one index, so i steps back to check the
                    // same position again.
                    i--;
                }
            }
        }

        /// <summary>
        /// When a specification has more than one configuration and the second one holds no
        /// elements of its own, writes the heading "Различия исполнений по сборочному чертежу" on
        /// the current row, merged across columns 8–18. It clears merges the same way
        /// RemoveMergedRegion does, but on row count instead of row 2, and it does not advance
        /// count.
        /// </summary>
        private void ChangeOnlyAssebmlyDrawing(SP spec)
        {
            // The cast requires the SP to be a Spisok; any other type throws InvalidCastException.
            if (((Spisok)spec).razdels.Count > 1)
            {
                if (((Spisok)spec).razdels[1].elements.Count == 0)
                {
                    // Two rows must remain on the sheet, otherwise a new sheet is started first.
                    if (count + 2 > zapisej)
                    {
                        clonesheet();
                    }
                    // удаление объединенных ячеек
                    CellRangeAddress region;
                    CellRangeAddress region_test = new CellRangeAddress(count, count, 8, 12);
                    CellRangeAddress region_test2 = new CellRangeAddress(count, count, 13, 18);
                    worksheet.AddMergedRegion(region_test);
                    worksheet.AddMergedRegion(region_test2);
                    region_test.FormatAsString();
                    for (int i = 0; i < worksheet.NumMergedRegions; i++)
                    {
                        region = worksheet.GetMergedRegion(i);
                        if (region.FormatAsString().Equals(region_test.FormatAsString()) | region.FormatAsString().Equals(region_test2.FormatAsString()))
                        {
                            worksheet.RemoveMergedRegion(i);
                            i--;
                        }
                    }
                    row = worksheet.GetRow(count);
                    row.GetCell(obozn_cell).SetCellValue("Различия исполнений по сборочному чертежу");
                    row.GetCell(obozn_cell).CellStyle = GetStyle(row.GetCell(obozn_cell).CellStyle, true, true, HorizontalAlignment.Center);
                    worksheet.AddMergedRegion(new CellRangeAddress(count, count, 8, 18));
                }
            }
        }

        /// <summary>
        /// Метод основной записи спецификации в excel-книгу.
        /// </summary>
        private void WriteBook()
        {
            // Writing starts on the first sheet at row 2 with the first-sheet row limit.
            worksheet = workbook.GetSheetAt(0); // 1 Лист
            for (int i = 0; i < specif.Length; i++)
            {
                // The second specification always starts a new sheet with the heading
                // "Устанавливают при электромонтаже", merged over columns 8–18 of row 2, the first
                // data row of a fresh sheet; its entries follow razdel_rows_count rows later.
                // Specifications after the second continue on the current sheet with no heading.
                if (i == 1)
                {
                    clonesheet();
                    row = worksheet.GetRow(count);
                    row.GetCell(obozn_cell).SetCellValue("Устанавливают при электромонтаже");
                    row.GetCell(obozn_cell).CellStyle = GetStyle(row.GetCell(obozn_cell).CellStyle, true, true, HorizontalAlignment.Center);
                    RemoveMergedRegion();
                    worksheet.AddMergedRegion(new CellRangeAddress(2, 2, 8, 18));
                    count += razdel_rows_count;
                }
                row = worksheet.GetRow(count);
                // Each specification's razdels are its configurations, and each configuration
                // holds sections; "Прочие изделия" and "Стандартные изделия" sections may also
                // hold subsections.
                List<Spisok> razdels = ((Spisok)specif[i]).razdels;
                for (int j = 0; j < razdels.Count; j++)
                {
                    current_config_name = razdels[j].Name;
                    // выбор зап и заг - для первой и второй графы соответственно.
                    if (itsOne == false)
                    {
                        zapisej = zapisej_two;
                    }
                    // проверка превышения кол-ва строк, которые может вписать на этот лист.
                    if (count > zapisej - razdel_rows_count * 3 - 1)
                    {
                        // With limit 26 the cut-off is 26 − 2·3 − 1 = 19, so a configuration title
                        // at row 20 or later moves to a new sheet; on continuation sheets the
                        // cut-off is 26.
                        clonesheet();
                    }
                    // запись наименования конфигурации
                    row = worksheet.GetRow(count);
                    // The title is the document designation followed by the configuration name;
                    // names containing "00" show the designation alone.
                    row.GetCell(name_cell).SetCellValue(GetPropertiesByName("Обозначение") + razdels[j].Name);
                    if (razdels[j].Name.IndexOf("00") != -1){
                        row.GetCell(name_cell).SetCellValue(GetPropertiesByName("Обозначение"));
                    }
                    row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, true, true, HorizontalAlignment.Center);
                    // A configuration whose sections have neither elements nor subsections gets
                    // "Отсутствуют" written two rows below its title.
                    if (!razdels[j].razdels.Exists(x => x.elements.Count > 0))
                    {
                        if (!razdels[j].razdels.Exists(x => x.razdels.Count > 0))
                        {
                            count += 2;
                            row = worksheet.GetRow(count);
                            row.GetCell(name_cell).SetCellValue(@"Отсутствуют");
                        }
                    }
                    // сдвиг на 2 строки: название конфигурации и промежуток
                    if (!razdels[j].Name.Equals(@"Конфигурация по умолчанию"))
                    {
                        count += razdel_rows_count;
                    }
                    // перебор разделов каждой конфигурации
                    List<Spisok> list = razdels[j].razdels;
                    for (int k = 0; k < list.Count; k++ )
                    {
                        // The section title style is a bold, underlined, centred copy of the
                        // name-column style of whichever row was written last; a new style object
                        // is made for every section.
                        current_style = GetStyle(row.GetCell(name_cell).CellStyle, true, true, HorizontalAlignment.Center);

                        write_razdel(list[k].Name, list[k].elements);
                        // если раздел "Прочие изделия" или "Стандартные изделия", то перебираем подразделы.
                        if ((list[k].Name.Equals(@"Прочие изделия") | list[k].Name.Equals(@"Стандартные изделия")) & list[k].razdels.Count > 0)
                        {
                            // Проверка, помещаются ли название подраздела и хотя бы одна строка элемента на один лист.
                            if (count > zapisej - razdel_rows_count * 2 - 1)
                            {
                                // A subsection block needs room for the parent title and a first
                                // entry: with limit 26 the cut-off is 26 − 2·2 − 1 = 21.
                                clonesheet();
                            }
                            // запись названия подраздела

                            row = worksheet.GetRow(count);
                            // The parent section's name is written again, after its own elements,
                            // as the heading above its subsections.
                            row.GetCell(name_cell).SetCellValue(list[k].Name);
                            row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, true, true, HorizontalAlignment.Center); ;
                            if (list[k].razdels.Count > 0)
                            {
                                count += razdel_rows_count;
                            }
                            // перебор подразделов каждого раздела.
                            for (int n = 0; n < list[k].razdels.Count;n++)
                            {
                                // Subsection titles use a plain, left-aligned style, unlike the
                                // bold section titles.
                                current_style = GetStyle(row.GetCell(name_cell).CellStyle, false, false, HorizontalAlignment.Left);

                                write_razdel(list[k].razdels[n].Name, list[k].razdels[n].elements);
                            }
                        }
                    }
                    // After the first configuration, if a second one exists and has elements of
                    // its own, the heading "Переменные данные для исполнений" opens a sheet. A new
                    // sheet is cloned unless count is still 2, in which case the current sheet is
                    // already fresh. The merge is fixed to row 2, which matches count in both
                    // cases.
                    if (j == 0 & razdels.Count > 1 && razdels[1].elements.Count != 0)
                    {
                        if (count != 2) clonesheet();
                        row = worksheet.GetRow(count);
                        row.GetCell(obozn_cell).SetCellValue("Переменные данные для исполнений");
                        row.GetCell(obozn_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, true, true, HorizontalAlignment.Center);
                        RemoveMergedRegion();
                        worksheet.AddMergedRegion(new CellRangeAddress(2, 2, 8, 18));

                        count += 2;
                    }
                }
                ChangeOnlyAssebmlyDrawing(specif[i]);
            }
            // Template sheet 2 is copied to the end as the last page. Index 1 is then removed
            // twice: first the continuation template, then the old sheet 2, which has shifted into
            // index 1. This leaves the first sheet, the continuation sheets and the copy, and
            // numeration relies on that final order.
            worksheet = workbook.CloneSheet(2);
            workbook.RemoveSheetAt(1);
            workbook.RemoveSheetAt(1);
            write_properties();
            numeration();
        }

        string[,] Properties;

        /// <summary>
        /// Searches column 0 of Properties for the name and returns column 1 of the first match, or
        /// an empty string when the name is absent, so a missing property leaves its cells blank.
        /// </summary>
        private string GetPropertiesByName(string properties_name)
        {
            for (int i = 0; i < Properties.GetLength(0); i++)
            {
                if (Properties[i, 0].Equals(properties_name))
                {
                    return Properties[i, 1];
                }
            }
            return "";
        }

        /// <summary>
        /// Sets the workbook's custom document properties. Document kind, section and type are
        /// fixed values, the others are copied from Properties, and "Перв.Примен." is filled from
        /// "Обозначение".
        /// </summary>
        private void write_properties()
        {
            // The summary information is reached through an ExcelExtractor built on the workbook,
            // which requires the workbook to be an HSSFWorkbook.
            DocumentSummaryInformation info = ((POIOLE2TextExtractor)new ExcelExtractor((HSSFWorkbook)workbook)).DocSummaryInformation;
            CustomProperties customProps = new CustomProperties();
            string[,] props = new string[,] {
                {@"Вид_документа", @"Спецификация"},
                {@"Код_документа", @""},
                {@"Раздел", @"Документация"},
                {@"Обозначение", GetPropertiesByName(@"Обозначение")},
                {@"Наименование",GetPropertiesByName("Наименование")},
                {@"Проект", GetPropertiesByName("Проект")},
                {@"Перв.Примен.",GetPropertiesByName("Обозначение")},
                {@"п_Разраб",GetPropertiesByName("п_Разраб")},
                {@"п_Пров",GetPropertiesByName("п_Пров")},
                {@"Тип_документа",@"Рабочая документация"},
                {@"Литера",GetPropertiesByName("Литера")},
                {@"Литера2",GetPropertiesByName("Литера2")},
                {@"Литера3",GetPropertiesByName("Литера3")},
                {@"п_Доп_графа",GetPropertiesByName("п_Доп_графа")},
                {@"п_Доп_графа_Р",GetPropertiesByName("п_Доп_графа_Р")},
                {@"п_Н_контр",GetPropertiesByName("п_Н_контр")},
                {@"п_Н_контр_Р",GetPropertiesByName("п_Н_контр_Р")},
                {@"п_Пров",GetPropertiesByName("п_Пров")},
                {@"п_Пров_Р",GetPropertiesByName("п_Пров_Р")},
                {@"п_Т_Контр",GetPropertiesByName("п_Т_Контр")},
                {@"п_Разраб",GetPropertiesByName("п_Разраб")},
                {@"п_Разраб_Р",GetPropertiesByName("п_Разраб_Р")},
                {@"п_Утв",GetPropertiesByName("п_Утв")},
                {@"п_Утв_Р",GetPropertiesByName("п_Утв_Р")}
            };
            for (int i = 0; i < props.GetLength(0); i++)
            {
                customProps.Put(props[i, 0], props[i, 1]);
            }
            info.CustomProperties = customProps;
        }

        /// <summary>
        /// Fills the title block of every sheet from Properties, then numbers and names the sheets.
        /// When the document is short it drops the last sheet, and finally it writes the total
        /// sheet count on the first sheet. It expects the order left by WriteBook: first sheet,
        /// continuation sheets, then the copied last sheet.
        /// </summary>
        private void numeration()
        {
            // Нумерация
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                worksheet = workbook.GetSheetAt(i);
                // The first sheet's large title block receives project, designation, name,
                // letters, signatures and the change row at fixed cells; the sheet is named after
                // the designation.
                if (i == 0)
                {
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(GetPropertiesByName("Проект"));
                    row = worksheet.GetRow(31);
                    row.GetCell(11).SetCellValue(GetPropertiesByName("Обозначение"));
                    row = worksheet.GetRow(0);
                    row.GetCell(2).SetCellValue(GetPropertiesByName("Перв.Примен."));
                    row = worksheet.GetRow(34);
                    row.GetCell(11).SetCellValue(GetPropertiesByName("Наименование"));
                    row = worksheet.GetRow(35);
                    row.GetCell(15).SetCellValue(GetPropertiesByName("Литера"));
                    row = worksheet.GetRow(35);
                    row.GetCell(16).SetCellValue(GetPropertiesByName("Литера2"));
                    row = worksheet.GetRow(35);
                    row.GetCell(17).SetCellValue(GetPropertiesByName("Литера3"));
                    row = worksheet.GetRow(37);
                    row.GetCell(7).SetCellValue(GetPropertiesByName("п_Н_контр"));
                    row = worksheet.GetRow(38);
                    row.GetCell(7).SetCellValue(GetPropertiesByName("п_Утв"));
                    row = worksheet.GetRow(36);
                    row.GetCell(3).SetCellValue(GetPropertiesByName("Характер_работы"));
                    row = worksheet.GetRow(36);
                    row.GetCell(7).SetCellValue(GetPropertiesByName("п_Доп_графа"));
                    row = worksheet.GetRow(34);
                    row.GetCell(7).SetCellValue(GetPropertiesByName("п_Разраб"));
                    row = worksheet.GetRow(35);
                    row.GetCell(7).SetCellValue(GetPropertiesByName("п_Пров"));
                    row = worksheet.GetRow(32);
                    row.GetCell(3).SetCellValue(GetPropertiesByName("Порядковый_номер_изменения_СП"));
                    row = worksheet.GetRow(32);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("Указания_изменение_СП"));
                    row = worksheet.GetRow(32);
                    row.GetCell(7).SetCellValue(GetPropertiesByName("Номер_документа_изменение_СП"));
                    row = worksheet.GetRow(32);
                    row.GetCell(10).SetCellValue(GetPropertiesByName("Дата_изменения_СП"));
                    workbook.SetSheetName(i, (GetPropertiesByName("Обозначение") + ". Первый лист."));
                }
                else if (i > 0 & i < (workbook.NumberOfSheets - 1))
                {
                    // Middle sheets show their 1-based number at row 36, column 21 and are named
                    // with it; for example, the third sheet (i = 2) shows and is named "3".
                    row = worksheet.GetRow(36);
                    row.GetCell(21).SetCellValue(@"" + (i + 1));
                    row = worksheet.GetRow(34);
                    row.GetCell(11).SetCellValue(GetPropertiesByName("Обозначение"));
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(GetPropertiesByName("Проект"));
                    row = worksheet.GetRow(35);
                    row.GetCell(3).SetCellValue(GetPropertiesByName("Порядковый_номер_изменения_СП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(5).SetCellValue(GetPropertiesByName("Указания_изменение_СП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(7).SetCellValue(GetPropertiesByName("Номер_документа_изменение_СП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(10).SetCellValue(GetPropertiesByName("Дата_изменения_СП"));
                    workbook.SetSheetName(i, (@"" + (i + 1)));
                }
                else
                {
                    // The last sheet writes its number at row 36, column 18 and uses slightly
                    // different columns for the change row.
                    row = worksheet.GetRow(36);
                    row.GetCell(18).SetCellValue(@"" + (i + 1));
                    row = worksheet.GetRow(34);
                    row.GetCell(11).SetCellValue(GetPropertiesByName("Обозначение"));
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(GetPropertiesByName("Проект"));
                    row = worksheet.GetRow(35);
                    row.GetCell(3).SetCellValue(GetPropertiesByName("Порядковый_номер_изменения_СП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(4).SetCellValue(GetPropertiesByName("Указания_изменение_СП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(6).SetCellValue(GetPropertiesByName("Номер_документа_изменение_СП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(10).SetCellValue(GetPropertiesByName("Дата_изменения_СП"));
                    workbook.SetSheetName(i, @"Лист регистрации изменений.");
                    // This branch runs only for the last sheet, so stopping the loop here just
                    // skips the change entry in row 3 unless the change instruction is "Все".
                    if (!GetPropertiesByName("Указания_изменение_СП").Equals("Все"))
                    {
                        break;
                    }
                    else
                    {
                        row = worksheet.GetRow(3);
                        row.GetCell(3).SetCellValue(GetPropertiesByName("Порядковый_номер_изменения_СП"));
                        row.GetCell(7).SetCellValue(GetPropertiesByName("Указания_изменение_СП"));
                        row.GetCell(13).SetCellValue("-");
                        row.GetCell(14).SetCellValue(GetPropertiesByName("Номер_документа_изменение_СП"));
                        // Dates are written as dd.MM.yy. A value that cannot be read as a date
                        // is written as it stands.
                        DateTime change_date;
                        string change_date_text = GetPropertiesByName("Дата_изменения_СП");
                        row.GetCell(17).SetCellValue(DateTime.TryParse(change_date_text, out change_date) ? change_date.ToString("dd.MM.yy") : change_date_text);
                    }
                }
            }

            // With only the first sheet and the copied last sheet, the last sheet is removed and
            // the first sheet's cell at row 35, column 18 is cleared. With three sheets the last
            // sheet is also removed, so it is kept only when there are four or more. For example,
            // first sheet, two continuation sheets and the last sheet make 4, all kept; with one
            // continuation sheet the total drops to 2.
            if (workbook.NumberOfSheets == 2)
            {
                worksheet = workbook.GetSheetAt(0);
                row = worksheet.GetRow(35);
                row.GetCell(18).SetCellValue(@"");
                workbook.RemoveSheetAt(1);
            }
            if (workbook.NumberOfSheets == 3)
            {
                workbook.RemoveSheetAt(2);
            }
            worksheet = workbook.GetSheetAt(0);
            row = worksheet.GetRow(35);
            // The total is written as a number after the removals, so it counts only the sheets
            // that are saved.
            row.GetCell(21).SetCellValue((double)workbook.NumberOfSheets);
            workbook.SetActiveSheet(0);
        }

        /// <summary>
        /// Writes the workbook to xls_path and replaces any existing file there; the constructor
        /// calls it after WriteBook and shows any failure in a message box.
        /// </summary>
        private void WriteAndClose()
        {
            filestream = File.Create(xls_path);
            workbook.Write(filestream);
            filestream.Close();
        }

        /// <summary>
        /// Does all the work at construction: the path is stored, Initialization forces the .xls
        /// extension (the result is readable through ExcelPath), then the book is filled and saved.
        /// Only the save is guarded, so exceptions thrown while filling reach the caller.
        /// Properties needs two columns, with names in column 0 and values in column 1.
        /// </summary>
        public ExcelSpecification(string xml_path, SP[] specifications, string[,] Properties)
        {
            this.xls_path = xml_path;
            this.specif = specifications;
            this.Properties = Properties;
            Initialization();


            // Nothing is filled or saved when the template could not be loaded.
            if (workbook != null)
            {
                WriteBook();
            }
            else
            {
                return;
            }
            try
            {
                WriteAndClose();
            }
            catch (Exception e_x)
            {
                MessageBox.Show(e_x.Message, "Ошибка при записи файла!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

        }

    }

}
