/*
 * Fills an XLS purchased-items list ("Ведомость покупных изделий") from a template with NPOI and
 * saves it to disk. The base constructor drives the whole run: the subclass Initialization loads
 * the template, WriteBook lays out rows through RecordingCycle, numeration stamps and trims the
 * sheets, write_properties sets document properties, and WriteAndClose writes the file. Layout
 * state is held in shared mutable fields: the current row count, the row limit zapisej, the
 * running position number and the column indexes. When a block would overrun a sheet, clonesheet
 * starts a continuation sheet and go_to_2Sheet lets each subclass switch to that sheet's columns.
 * ExcelVedomostOne writes a single quantity column, while ExcelVedomostGroup writes up to ten
 * variant columns and repeats the listing for each batch of ten variants.
 */
using ConstantSpace;
using NPOI;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ProjectPropertiesSpace;
using SpisokSpace;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VedomostResource;

namespace ExcelSpace
{
    /// <summary>
    /// Subclasses supply the template, the per-sheet column layout, the quantity writing and the
    /// final sheet stamping. The base class owns the row-by-row flow, the word wrapping and the
    /// page breaking.
    /// </summary>
    abstract class ExcelVedomost
    {
        /// <summary>
        /// Cast to Spisok in WriteBook; its first razdel is the variant whose sections are listed.
        /// </summary>
        protected SP sp;
        /// <summary>
        /// Set in WriteBook from sp and walked by WriteRazdels; it holds the sections and their
        /// subgroups.
        /// </summary>
        Spisok variant;
        /// <summary>
        /// Per-variant element lists searched by GetCount by Name. Entry 0 must also be a Variant,
        /// because the constructor reads project properties from it.
        /// </summary>
        List<Spisok> razdels;
        protected String xls_path;
        protected IWorkbook workbook;
        protected FileStream filestream;
        protected ISheet worksheet;
        protected IRow row;
        protected ProjectProperties properties;
        /// <summary>
        /// Running item number written in the number column. It is only incremented and never
        /// reset, so numbering continues across sheets and, in the group layout, across every batch
        /// of variants.
        /// </summary>
        int count_position = 0;
        protected string[] variant_names;
        protected int primech_cell;
        protected bool itsOne = true;
        /// <summary>
        /// Row limit of the current sheet: a block of n rows starting at count fits when count + n
        /// &lt;= zapisej. It is 27 on the first sheet and becomes zapisej_two (33) once clonesheet
        /// runs.
        /// </summary>
        protected int zapisej = 27;
        protected int zapisej_two = 33;
        /// <summary>
        /// Rows taken by a section heading (the heading line plus the gap under it). Also used as
        /// headroom when deciding whether a heading still fits.
        /// </summary>
        protected int razdel_rows_count = 2;
        /// <summary>
        /// Current row index on the active sheet. Each clonesheet resets it to 2, the first data
        /// row of a continuation sheet.
        /// </summary>
        protected int count = 2;
        /// <summary>
        /// Column indexes for the first sheet's layout. go_to_2Sheet in the subclasses changes
        /// first_count_cell and primech_cell for continuation sheets.
        /// </summary>
        protected int number_cell = 3;
        protected int name_cell = 4;
        protected int production_code_cell = 5;
        protected int doc_cell = 6;
        protected int distributor_cell = 7;
        protected int perv_primen_cell = 13;
        protected int first_count_cell = 18;
        protected int standart_doc_cell = 6;
        protected int manufacturer_cell = 7;


        protected abstract void Initialization();
        protected abstract void go_to_2Sheet();
        protected abstract void WriteCount(String[] current_element);
        protected abstract void RecordingCycle();
        protected abstract void numeration();

        public string FilePath
        {
            get
            {
                return this.xls_path;
            }
        }

        /// <summary>
        /// The order of steps matters. Initialization must create workbook before WriteBook, and
        /// WriteBook must finish before WriteAndClose writes the stream. The virtual calls run
        /// here, before the subclass constructor body, but subclass field initializers such as
        /// count_cell_array have already run.
        /// </summary>
        public ExcelVedomost(SP sp, List<Spisok> razdels, String[] variant_names, String path)
        {
            this.sp = sp;
            this.razdels = razdels;

            // Throws if razdels is empty or its first entry is not a Variant, because the cast
            // then yields null.
            properties = new ProjectProperties((razdels[0] as Variant).Properties);

            // Any extension other than .xls (case-insensitive) is not reused. For example,
            // "C:\p\board.xml" becomes "C:\p\board_ВП.xls", while "C:\p\out.XLS" is kept as it is.
            if (!Path.GetExtension(path).ToLower().Equals(".xls"))
                this.xls_path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_ВП.xls");
            else this.xls_path = path;

            this.variant_names = variant_names;

            Initialization();
            // A missing template leaves workbook null, and the constructor then stops without
            // writing anything or showing a message.
            if (workbook == null)
                return;
            WriteBook();
            // Only file writing is guarded. An exception in WriteBook propagates to the caller of
            // the constructor.
            try
            {
                WriteAndClose();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Ошибка при записи файла!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a new style copied from the source and gives it a new font with the source's
        /// name, height and italic flag but the requested bold and underline. Every call adds a
        /// style and a font to the workbook rather than changing the shared template style in
        /// place.
        /// </summary>
        private ICellStyle GetStyle(ICellStyle source_cell_style, bool isBold, bool Underline, HorizontalAlignment alignment)
        {
            ICellStyle cell_s = workbook.CreateCellStyle();
            cell_s.CloneStyleFrom(source_cell_style);
            IFont font = workbook.CreateFont();

            font.FontName = source_cell_style.GetFont(workbook).FontName;
            font.FontHeight = source_cell_style.GetFont(workbook).FontHeight;
            font.IsItalic = source_cell_style.GetFont(workbook).IsItalic;
            font.IsBold = isBold;
            font.Underline = Underline ? FontUnderlineType.Single : FontUnderlineType.None;

            cell_s.SetFont(font);
            cell_s.Alignment = alignment;

            return cell_s;
        }

        //выбираемое из спсика замена стандарт групп
        private string replace_standart_name(string name)
        {
            Sort.St_Izd rs = null;
            rs = new Sort.St_Izd(name);

            // Empty or null parts are skipped, so a name without a recognised standard passes
            // through unchanged apart from Trim.
            name = String.IsNullOrEmpty(rs.FullStandartName) ? name : name.Replace(rs.FullStandartName, "");
            name = String.IsNullOrEmpty(rs.SmallNameDevice) ? name : name.Replace(rs.SmallNameDevice, "");
            return name.Trim();
        }

        //разбиение на строки
        private string[] razbivka_name(string s, int z)
        {
            // The pattern "[\s+]" removes one whitespace or '+' character that directly follows
            // each standard name present in s.
            s = ReplaceStandart(s, @"[\s+]", "");
            List<string> lines = new List<string>();
            lines.Clear();
            string[] str_array;
            string[] array1 = s.Trim().Split(new Char[] { ' ' });
            int count = array1.Length;
            if (count == 0)
                return new string[] { "" };
            string point1 = array1[0];
            // Text that already fits, or a single token, is returned as one line without splitting
            // or trimming.
            if (((s.Length <= z) | (array1.Length == 1)))
            {
                str_array = new string[1];
                str_array[0] = s;
            }
            else
            {
                for (int i = 1; i < count; i++)
                {
                    // Adding the next word would exceed z, so the line built so far is closed and
                    // that word starts a new one.
                    if ((point1 + " " + array1[i]).Length > z)
                    {
                        lines.Add(point1);
                        point1 = array1[i];
                    }
                    else point1 = point1 + " " + array1[i];
                }
                lines.Add(point1);
                str_array = new string[lines.Count];
                for (int i = 0; i < lines.Count; i++)
                {
                    // Every line except the last keeps a trailing space, so joining the lines
                    // gives back the spaced text.
                    if (i == lines.Count - 1)
                        str_array[i] = lines[i];
                    else str_array[i] = lines[i] + " ";
                }
            }
            for (int i = 0; i < str_array.Length; i++)
            {
                // Puts a space after each standard-name occurrence in every output line, undoing
                // the glue added at the start.
                str_array[i] = ReplaceStandart(str_array[i], "", " ");
            }
            return str_array;
        }

        //клонирование листа
        protected void clonesheet()
        {
            worksheet = workbook.CloneSheet(1);
            count = 2;
            zapisej = zapisej_two;
            go_to_2Sheet();
        }

        /// <summary>
        /// For each standard name found in s, replaces that name followed by the regex text with
        /// the name followed by replacement. The name itself is used as a regex pattern without
        /// escaping.
        /// </summary>
        private string ReplaceStandart(string s, string regex, string replacement)
        {
            for (int i = 0; i < ConstantSpace.Constants.standarts_names.Length; i++)
            {
                if (s.IndexOf(ConstantSpace.Constants.standarts_names[i]) != (-1))
                {
                    Regex regex1 = new Regex(ConstantSpace.Constants.standarts_names[i] + regex);
                    s = regex1.Replace(s, ConstantSpace.Constants.standarts_names[i] + replacement);
                }
            }
            return s;
        }

        /// <summary>
        /// Writes one item starting at row count. On return, count points at the last row the item
        /// used, and write_razdel then steps past it.
        /// </summary>
        private void write_element(String name_razdel, String[] element, int count_razdel)
        {
            // Fields are found by their position in XMLConstants.tags_attributes, so element must
            // follow that same column order.
            String name = element[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")];
            String doc = element[Array.IndexOf(XMLConstants.tags_attributes, "StandartDoc")].Trim();
            String manufacturer = element[Array.IndexOf(XMLConstants.tags_attributes, "Manufacturer")].Trim();
            String country = element[Array.IndexOf(XMLConstants.tags_attributes, "ManufacturerCountry")].Trim();
            String article = element[Array.IndexOf(XMLConstants.tags_attributes, "ProductCode")].Trim();
            String primechanie = element[Array.IndexOf(XMLConstants.tags_attributes, "Примечание")].Trim();


            // Joins with ", " only when both parts are present. For example, "M" and "RU" give "M,
            // RU", while "M" and "" give "M".
            String manufacturer_countrie = (!String.IsNullOrEmpty(manufacturer) && !String.IsNullOrEmpty(country)) ? manufacturer + ", " + country : (manufacturer + country).Trim();

            count_position++;

            // Inside a standard group that has more than one item, the standard part is removed
            // from each item's name. A lone item keeps its full name and has no group heading (see
            // write_razdel).
            if (ConstantSpace.Constants.standart_groups.Contains(name_razdel) && count_razdel > 1)
            {
                name = replace_standart_name(name);
            }
            string[] name_array = razbivka_name(name, 28);
            string[] manufacturer_coun = razbivka_name(manufacturer_countrie, 27);
            // The item's height is the larger of its wrapped name and wrapped manufacturer line
            // counts. For example, 2 name lines and 1 manufacturer line give 2 rows.
            int count_spisok = new int[] { name_array.Length, manufacturer_coun.Length }.Max();

            // If the whole item does not fit, a new sheet is started and the group name is
            // repeated at its top before the item is written.
            if (count_spisok + count > zapisej)
            {
                clonesheet();
                write_razdel_name(name_razdel);
            }

            // row must point at the item's first row before WriteCount, because the subclasses
            // write quantities through this field.
            row = worksheet.GetRow((short)count);
            row.GetCell(number_cell).SetCellValue(count_position.ToString());
            row.GetCell(standart_doc_cell).SetCellValue(doc);
            row.GetCell(production_code_cell).SetCellValue(article);
            row.GetCell(primech_cell).SetCellValue(primechanie);

            WriteCount(element);

            for (int i = 0; i < name_array.Length; i++)
            {
                worksheet.GetRow((short)count + i).GetCell(name_cell).SetCellValue(name_array[i]);
            }
            for (int i = 0; i < manufacturer_coun.Length; i++)
            {
                worksheet.GetRow((short)count + i).GetCell(manufacturer_cell).SetCellValue(manufacturer_coun[i]);
            }

            // Leaves count on the item's last row. For example, a 3-line item at row 10 leaves
            // count at 12.
            count += count_spisok - 1;
        }

        /// <summary>
        /// Writes a subgroup: its heading (except for a single item in a standard group), then each
        /// item, then spacing rows.
        /// </summary>
        private void write_razdel(String name_razdel, List<String[]> elements)
        {
            if (elements.Count == 0)
                return;
            // A standard group with exactly one item gets no heading. Only a sheet-break check is
            // made, using the name wrapped at width 30.
            if (ConstantSpace.Constants.standart_groups.Contains(name_razdel) & elements.Count == 1)
            {
                if (razbivka_name(elements[0][Array.IndexOf(XMLConstants.tags_attributes, "Наименование")], 30).Length + count > zapisej)
                {
                    clonesheet();
                }
            }
            else
                write_razdel_name(name_razdel);

            for (int i = 0; i < elements.Count; i++)
            {
                write_element(name_razdel, elements[i], elements.Count);
                // Moves from the item's last row to the next free row.
                count++;
            }
            // Leaves one blank row after the group. Once past row 3, Constants.air more rows are
            // added.
            count++;

            if (count > 3)
                count += ConstantSpace.Constants.air;
        }

        /// <summary>
        /// Quantity text for one item in one variant. The list for variant_name is the last razdels
        /// entry with that Name, or empty if none matches, which gives 0 and then "x".
        /// </summary>
        protected String GetCount(String[] element, String variant_name)
        {
            string count = null;
            List<string[]> current_list = new List<string[]>();
            for (int i = 0; i < razdels.Count; i++)
            {
                if (razdels[i].Name.Equals(variant_name))
                {
                    current_list = razdels[i].elements;
                }
            }
            switch (element[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")])
            {
                // Counts the fitted entries in the variant's list that share the item's
                // Наименование or Part Number and whose designators, converted by
                // design_from_text, equal the item's own.
                case "Прочие изделия":
                    count = current_list.FindAll(x =>
                    (((x[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")].Equals(element[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")])) || (x[Array.IndexOf(XMLConstants.tags_attributes, "Part Number")].Equals(element[Array.IndexOf(XMLConstants.tags_attributes, "Part Number")]))))
                    && ((x[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals("1")) ? (ConstantSpace.Constants.design_from_text(x[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")]).Equals(ConstantSpace.Constants.design_from_text(element[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")])))
                    : false)).Count.ToString();
                    break;
                // Counts the fitted entries in the variant's list with the same Наименование as
                // the item.
                case "Стандартные изделия":
                    count = current_list.FindAll(x =>
                    ((x[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")].Equals(element[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")])) && ((x[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals("1")))
                    )).Count.ToString();
                    break;
                default:
                    // Any other section uses the item's own Количество value.
                    count = element[Array.IndexOf(XMLConstants.tags_attributes, "Количество")];
                    break;
            }
            // A zero count is shown as "x".
            if (count.Equals("0"))
                count = "x";
            return count;
        }

        /// <summary>
        /// Runs the layout on the first sheet, then rebuilds the sheet order. A copy of the sheet
        /// at index 2 is appended after all continuation sheets. Removing index 1 twice then
        /// deletes both the original continuation template and the original index-2 sheet, because
        /// indexes shift after the first removal.
        /// </summary>
        protected void WriteBook()
        {
            worksheet = workbook.GetSheetAt(0);
            variant = ((Spisok)sp).razdels[0];
            RecordingCycle();
            worksheet = workbook.CloneSheet(2);
            workbook.RemoveSheetAt(1);
            workbook.RemoveSheetAt(1);
            numeration();
            write_properties();
        }

        //записывание свойств
        private void write_properties()
        {
            // The cast requires workbook to be an HSSFWorkbook, which both subclasses create.
            DocumentSummaryInformation dsi = ((POIOLE2TextExtractor)new NPOI.HSSF.Extractor.ExcelExtractor((HSSFWorkbook)workbook)).DocSummaryInformation;

            CustomProperties customProperties = new CustomProperties();

            // Pairs of property name and value. Where a name repeats, as with п_Пров and п_Разраб,
            // the later Put replaces the earlier one with the same value.
            string[,] masProps = new string[,]{
                {"Вид_документа",       "Ведомость покупных изделий"},
                {"Код_документа",       "ВП"},
                {"Раздел",              "Документация"},
                {"Обозначение",         properties.GetProperties("Обозначение") + "ВП"},
                {"Наименование",        properties.GetProperties("Наименование")},
                {"Проект",              properties.GetProperties("Проект")},
                {"Перв.Примен.",        properties.GetProperties("Обозначение")},
                {"п_Разраб",            properties.GetProperties("п_Разраб")},
                {"п_Пров",              properties.GetProperties("п_Пров")},
                {"Тип_документа",       "Рабочая документация"},
                {"Литера",              properties.GetProperties("Литера")},
                {"Литера2",             properties.GetProperties("Литера2")},
                {"Литера3",             properties.GetProperties("Литера3")},
                {"п_Доп_графа",         properties.GetProperties("п_Доп_графа")},
                {"п_Доп_графа_Р",       properties.GetProperties("п_Доп_графа_Р")},
                {"п_Н_контр",           properties.GetProperties("п_Н_контр")},
                {"п_Н_контр_Р",         properties.GetProperties("п_Н_контр_Р")},
                {"п_Пров",              properties.GetProperties("п_Пров")},
                {"п_Пров_Р",            properties.GetProperties("п_Пров_Р")},
                {"п_Т_Контр",           properties.GetProperties("п_Т_Контр")},
                {"п_Разраб",            properties.GetProperties("п_Разраб")},
                {"п_Разраб_Р",          properties.GetProperties("п_Разраб_Р")},
                {"п_Утв",               properties.GetProperties("п_Утв")},
                {"п_Утв_Р",             properties.GetProperties("п_Утв_Р")}
            };

            for (int i = 0; i < masProps.GetLength(0); i++)
            {
                customProperties.Put(masProps[i, 0], masProps[i, 1]);
            }

            dsi.CustomProperties = customProperties;
        }

        /// <summary>
        /// Lists only the "Прочие изделия" and "Стандартные изделия" sections that have at least
        /// one subgroup, each under a bold, underlined, centred title followed by its subgroups.
        /// </summary>
        protected void WriteRazdels()
        {
            for (int i = 0; i < variant.razdels.Count; i++)
            {
                if ((variant.razdels[i].Name.Equals("Прочие изделия") | variant.razdels[i].Name.Equals("Стандартные изделия")) & variant.razdels[i].razdels.Count > 0)
                {
                    // Starts a new sheet unless there is room for the title plus some content
                    // below it. For example, with zapisej 27 the title goes on this sheet only
                    // while count <= 22.
                    if (count > zapisej - razdel_rows_count * 2 - 1)
                    {
                        clonesheet();
                    }
                    row = worksheet.GetRow((short)count);
                    row.GetCell(name_cell).SetCellValue(variant.razdels[i].Name);
                    row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, true, true, HorizontalAlignment.Center);
                    if (variant.razdels[i].razdels.Count > 0)
                    {
                        count += razdel_rows_count;

                    }
                    for (int j = 0; j < variant.razdels[i].razdels.Count; j++)
                    {
                        write_razdel(variant.razdels[i].razdels[j].Name, variant.razdels[i].razdels[j].elements);

                    }
                }


            }
        }

        /// <summary>
        /// Writes a subgroup name wrapped to 24 characters, one line per row, left aligned and not
        /// bold. A new sheet is started first if the name plus heading spacing would pass zapisej.
        /// </summary>
        private void write_razdel_name(string name_razdel)
        {
            string[] subgroup = razbivka_name(name_razdel, 24);
            if (count + subgroup.Length + razdel_rows_count > zapisej)
            {
                clonesheet();
            }
            for (int i = 0; i < subgroup.Length; i++)
            {
                row = worksheet.GetRow((short)count);
                row.GetCell(name_cell).SetCellValue(subgroup[i]);
                row.GetCell(name_cell).CellStyle = GetStyle(row.GetCell(name_cell).CellStyle, false, false, HorizontalAlignment.Left);
                count++;
            }
            // Names listed in Constants.podrazdel_spec_name get one extra empty row under them.
            if (Array.IndexOf(ConstantSpace.Constants.podrazdel_spec_name, name_razdel) != -1)
            {
                count++;
            }
        }

        protected void WriteAndClose()
        {
            // File.Create overwrites an existing file at xls_path.
            filestream = File.Create(xls_path);
            workbook.Write(filestream);
            filestream.Close();
        }
    }
    class ExcelVedomostOne : ExcelVedomost
    {
        public ExcelVedomostOne(SP sp, List<Spisok> razdels, String[] variant_names, String path) : base(sp, razdels, variant_names, path)
        {
        }
        /// <summary>
        /// Continuation sheets have different column positions than the first sheet. The variant
        /// names go into row 1, one per column starting at column 0.
        /// </summary>
        protected override void go_to_2Sheet()
        {
            primech_cell = 19;
            first_count_cell = 15;
            for (int i = 0; i < variant_names.Length; i++)
            {
                worksheet.GetRow(1).GetCell(i).SetCellValue(variant_names[i]);
            }
        }

        protected override void Initialization()
        {
            VedomostTemplate t = new VedomostTemplate("Vedomost.xls");
            if (t.FileStrim == null)
                return;
            // The workbook is read fully from the template stream, so the stream can be closed
            // right after.
            workbook = new HSSFWorkbook(t.FileStrim);
            t.FileStrim.Close();
            t.FileStrim.Close();
            // Note column on the first sheet. go_to_2Sheet changes it to 19 for continuation
            // sheets.
            primech_cell = 24;
        }

        /// <summary>
        /// Stamps the title block of each sheet with project properties. The first sheet gets the
        /// full block, middle sheets get the page number (index + 1) and change fields, and the
        /// last sheet gets the change-registration fields. The sheet count is then trimmed and
        /// recorded.
        /// </summary>
        protected override void numeration()
        {
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                worksheet = workbook.GetSheetAt(i);

                if (i == 0)
                {
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(properties.GetProperties("Проект"));
                    row = worksheet.GetRow(31);
                    row.GetCell(16).SetCellValue(properties.GetProperties("Обозначение") + " ВП");
                    row = worksheet.GetRow(0);
                    row.GetCell(2).SetCellValue(properties.GetProperties("Обозначение"));
                    row = worksheet.GetRow(34);
                    row.GetCell(16).SetCellValue(properties.GetProperties("Наименование"));
                    row = worksheet.GetRow(35);
                    row.GetCell(21).SetCellValue(properties.GetProperties("Литера"));
                    row = worksheet.GetRow(35);
                    row.GetCell(22).SetCellValue(properties.GetProperties("Литера2"));
                    row = worksheet.GetRow(35);
                    row.GetCell(23).SetCellValue(properties.GetProperties("Литера3"));
                    row = worksheet.GetRow(37);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Н_контр"));
                    row = worksheet.GetRow(38);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Утв"));
                    row = worksheet.GetRow(36);
                    row.GetCell(8).SetCellValue(properties.GetProperties("Характер_работы"));
                    row = worksheet.GetRow(36);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Доп_графа"));
                    row = worksheet.GetRow(34);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Разраб"));
                    row = worksheet.GetRow(35);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Пров"));
                    row = worksheet.GetRow(32);
                    row.GetCell(8).SetCellValue(properties.GetProperties("Порядковый_номер_изменения_ВП"));
                    row = worksheet.GetRow(32);
                    row.GetCell(10).SetCellValue(properties.GetProperties("Указания_изменение_ВП"));
                    row = worksheet.GetRow(32);
                    row.GetCell(12).SetCellValue(properties.GetProperties("Номер_документа_изменение_ВП"));
                    row = worksheet.GetRow(32);
                    row.GetCell(15).SetCellValue(properties.GetProperties("Дата_изменения_ВП"));

                    workbook.SetSheetName(i, properties.GetProperties("Обозначение") + ". Первый лист.");
                }
                else if (i > 0 & i < workbook.NumberOfSheets - 1)
                {
                    row = worksheet.GetRow(35);
                    row.GetCell(20).SetCellValue((i + 1).ToString());
                    row = worksheet.GetRow(33);
                    row.GetCell(14).SetCellValue(properties.GetProperties("Обозначение") + " ВП");
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(properties.GetProperties("Проект"));
                    row = worksheet.GetRow(34);
                    row.GetCell(8).SetCellValue(properties.GetProperties("Порядковый_номер_изменения_ВП"));
                    row = worksheet.GetRow(34);
                    row.GetCell(9).SetCellValue(properties.GetProperties("Указания_изменение_ВП"));
                    row = worksheet.GetRow(34);
                    row.GetCell(10).SetCellValue(properties.GetProperties("Номер_документа_изменение_ВП"));
                    row = worksheet.GetRow(34);
                    row.GetCell(13).SetCellValue(properties.GetProperties("Дата_изменения_ВП"));

                    workbook.SetSheetName(i, (i + 1).ToString());
                }
                else
                {
                    row = worksheet.GetRow(36);
                    row.GetCell(18).SetCellValue((i + 1).ToString());
                    row = worksheet.GetRow(34);
                    row.GetCell(11).SetCellValue(properties.GetProperties("Обозначение") + " ВП");
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(properties.GetProperties("Проект"));
                    row = worksheet.GetRow(35);
                    row.GetCell(3).SetCellValue(properties.GetProperties("Порядковый_номер_изменения_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(4).SetCellValue(properties.GetProperties("Указания_изменение_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(6).SetCellValue(properties.GetProperties("Номер_документа_изменение_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(10).SetCellValue(properties.GetProperties("Дата_изменения_ВП"));

                    workbook.SetSheetName(i, "Лист регистрации изменений.");
                }
            }
            worksheet = workbook.GetSheetAt(0);
            // With two sheets the second is dropped and cell (35, 25) on the first sheet is
            // cleared. With three sheets the third is dropped. The change-registration sheet is
            // kept only when there are four or more sheets.
            if (workbook.NumberOfSheets == 2)
            {
                workbook.RemoveSheetAt(1);
                row = worksheet.GetRow(35);
                row.GetCell(25).SetCellValue("");
            }
            if (workbook.NumberOfSheets == 3)
            {
                workbook.RemoveSheetAt(2);
            }
            workbook.SetActiveSheet(0);

            // The total sheet count goes into the first sheet only when more than one sheet
            // remains.
            if (workbook.NumberOfSheets > 1)
            {
                row = worksheet.GetRow(35);
                row.GetCell(28).SetCellValue(workbook.NumberOfSheets);
            }
        }

        protected override void RecordingCycle()
        {
            WriteRazdels();
        }

        /// <summary>
        /// Writes only the first variant's quantity, in the column set for the current sheet.
        /// </summary>
        protected override void WriteCount(String[] current_element)
        {
            String count = GetCount(current_element, variant_names[0]);
            row.GetCell(first_count_cell).SetCellValue(count);
        }
    }
    class ExcelVedomostGroup : ExcelVedomost
    {
        /// <summary>
        /// Quantity columns on the first sheet, one for each of up to ten variants. go_to_2Sheet
        /// replaces them with the continuation sheet's columns.
        /// </summary>
        int[] count_cell_array = new int[] { 18, 20, 21, 22, 23, 24, 25, 26, 30, 34 };
        public ExcelVedomostGroup(SP sp, List<Spisok> razdels, String[] variant_names, String path) : base(sp, razdels, variant_names, path)
        {
        }
        /// <summary>
        /// Switches to the continuation layout and writes the current batch's variant names over
        /// its quantity columns in row 1. The batch must not have more than ten names.
        /// </summary>
        protected override void go_to_2Sheet()
        {
            primech_cell = 24;
            first_count_cell = 11;
            count_cell_array = new int[] { 11, 12, 14, 16, 18, 19, 20, 21, 22, 23 };
            for (int i = 0; i < variant_names.Length; i++)
            {
                worksheet.GetRow(1).GetCell(count_cell_array[i]).SetCellValue(variant_names[i]);
            }
        }

        protected override void Initialization()
        {
            // With no template stream, workbook stays null and the base constructor stops.
            GroupVedomostTemplate t = new GroupVedomostTemplate("GroupVedomost.xls");
            if (t.FileStrim == null)
                return;
            workbook = new HSSFWorkbook(t.FileStrim);
            t.FileStrim.Close();
            // Note column on the first sheet. Continuation sheets use 24.
            primech_cell = 36;
        }

        /// <summary>
        /// Same stamping as the single-variant version but at this template's cell positions.
        /// worksheet is reset to the first sheet after each pass so the trimming below acts on it.
        /// </summary>
        protected override void numeration()
        {
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                worksheet = workbook.GetSheetAt(i);

                if (i == 0)
                {
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(properties.GetProperties("Проект"));
                    row = worksheet.GetRow(32);
                    row.GetCell(19).SetCellValue(properties.GetProperties("Обозначение") + " ВП");
                    row = worksheet.GetRow(0);
                    row.GetCell(2).SetCellValue(properties.GetProperties("Обозначение"));
                    row = worksheet.GetRow(35);
                    row.GetCell(19).SetCellValue(properties.GetProperties("Наименование"));
                    row = worksheet.GetRow(36);
                    row.GetCell(28).SetCellValue(properties.GetProperties("Литера"));
                    row = worksheet.GetRow(36);
                    row.GetCell(29).SetCellValue(properties.GetProperties("Литера2"));
                    row = worksheet.GetRow(36);
                    row.GetCell(31).SetCellValue(properties.GetProperties("Литера3"));
                    row = worksheet.GetRow(38);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Н_контр"));
                    row = worksheet.GetRow(39);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Утв"));
                    row = worksheet.GetRow(37);
                    row.GetCell(8).SetCellValue(properties.GetProperties("Характер_работы"));
                    row = worksheet.GetRow(37);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Доп_графа"));
                    row = worksheet.GetRow(35);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Разраб"));
                    row = worksheet.GetRow(36);
                    row.GetCell(12).SetCellValue(properties.GetProperties("п_Пров"));
                    row = worksheet.GetRow(33);
                    row.GetCell(8).SetCellValue(properties.GetProperties("Порядковый_номер_изменения_ВП"));
                    row = worksheet.GetRow(33);
                    row.GetCell(10).SetCellValue(properties.GetProperties("Указания_изменение_ВП"));
                    row = worksheet.GetRow(33);
                    row.GetCell(12).SetCellValue(properties.GetProperties("Номер_документа_изменение_ВП"));
                    row = worksheet.GetRow(33);
                    row.GetCell(17).SetCellValue(properties.GetProperties("Дата_изменения_ВП"));

                    workbook.SetSheetName(i, properties.GetProperties("Обозначение") + ". Первый лист.");
                }
                else if (i > 0 & i < workbook.NumberOfSheets - 1)
                {
                    row = worksheet.GetRow(36);
                    row.GetCell(25).SetCellValue((i + 1).ToString());
                    row = worksheet.GetRow(34);
                    row.GetCell(17).SetCellValue(properties.GetProperties("Обозначение") + " ВП");
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(properties.GetProperties("Проект"));
                    row = worksheet.GetRow(35);
                    row.GetCell(8).SetCellValue(properties.GetProperties("Порядковый_номер_изменения_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(9).SetCellValue(properties.GetProperties("Указания_изменение_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(10).SetCellValue(properties.GetProperties("Номер_документа_изменение_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(15).SetCellValue(properties.GetProperties("Дата_изменения_ВП"));

                    workbook.SetSheetName(i, (i + 1).ToString());
                }
                else
                {
                    row = worksheet.GetRow(36);
                    row.GetCell(18).SetCellValue((i + 1).ToString());
                    row = worksheet.GetRow(34);
                    row.GetCell(11).SetCellValue(properties.GetProperties("Обозначение") + " ВП");
                    row = worksheet.GetRow(0);
                    row.GetCell(0).SetCellValue(properties.GetProperties("Проект"));
                    row = worksheet.GetRow(35);
                    row.GetCell(3).SetCellValue(properties.GetProperties("Порядковый_номер_изменения_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(4).SetCellValue(properties.GetProperties("Указания_изменение_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(6).SetCellValue(properties.GetProperties("Номер_документа_изменение_ВП"));
                    row = worksheet.GetRow(35);
                    row.GetCell(10).SetCellValue(properties.GetProperties("Дата_изменения_ВП"));

                    workbook.SetSheetName(i, "Лист регистрации изменений.");
                }
                worksheet = workbook.GetSheetAt(0);
            }
            // With two sheets the second is dropped, cell (36, 33) is cleared and the remaining
            // sheet count (1) is written to (36, 36). With three sheets the third is dropped.
            if (workbook.NumberOfSheets == 2)
            {
                workbook.RemoveSheetAt(1);
                row = worksheet.GetRow(36);
                row.GetCell(33).SetCellValue("");
                row = worksheet.GetRow(36);
                row.GetCell(36).SetCellValue(workbook.NumberOfSheets);
            }
            if (workbook.NumberOfSheets == 3)
            {
                workbook.RemoveSheetAt(2);
            }
            workbook.SetActiveSheet(0);
        }

        /// <summary>
        /// Writes the first ten variant names as headers, then splits all names into batches of
        /// ten. For example, 23 names give rank 2 and remain 3, so the batches are names 0–9, 10–19
        /// and 20–22. An empty name list gives no batches and writes nothing.
        /// </summary>
        protected override void RecordingCycle()
        {
            for (int i = 0; i < 10; i++)
            {
                if (i >= variant_names.Length)
                    break;
                worksheet.GetRow(1).GetCell(count_cell_array[i]).SetCellValue(variant_names[i]);
            }
            List<string[]> masNew = new List<string[]>();
            int rank = Math.DivRem(variant_names.Length, 10, out int remain);
            for (int i = 0; i < rank; i++)
            {
                string[] current_mas = new string[10];
                for (int j = 0; j < 10; j++)
                {
                    current_mas[j] = variant_names[i * 10 + j];
                }
                masNew.Add(current_mas);
            }
            if (remain != 0)
            {
                string[] current_mas = new string[remain];
                for (int j = 0; j < remain; j++)
                {
                    current_mas[j] = variant_names[rank * 10 + j];
                }
                masNew.Add(current_mas);
            }
            for (int i = 0; i < masNew.Count; i++)
            {
                // variant_names is replaced by the current batch, so WriteCount and go_to_2Sheet
                // see only up to ten names. After the loop it holds the last batch.
                variant_names = masNew[i];
                // The full section listing is written again for each batch.
                WriteRazdels();
                if (i == masNew.Count - 1)
                    break;
                // Setting count to the row limit makes the next batch's first section start on a
                // new continuation sheet, headed with that batch's names.
                count = zapisej;
            }
        }

        /// <summary>
        /// Writes each variant's quantity for the item into its column in the current sheet layout,
        /// in the same order as the batch names.
        /// </summary>
        protected override void WriteCount(string[] element)
        {
            for (int i = 0; i < variant_names.Length; i++)
            {
                string count = GetCount(element, variant_names[i]);
                row.GetCell(count_cell_array[i]).SetCellValue(count);
            }
        }
    }
}
