/*
 * Holds the attribute names, lookup tables and helpers used to handle component rows, each a
 * string[] whose positions follow XMLConstants.tags_attributes, so a column is found with
 * Array.IndexOf on that array. ListCopy copies such rows column by column through a
 * two-dimensional array. Constants.cxlop merges rows of equal components. It calls
 * design_from_text for the designator letter prefix and spisok to fold the collected designators
 * into ranges, both sorted by Comparers.SortObozn. get_si_stepen reads an exponent from the si
 * prefix table, and DesignatorDevice with its equality comparer matches name/value pairs by Name
 * alone.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace ConstantSpace
{
    /// <summary>
    /// Builds, in its constructor, a new list with a new string[] per source row, holding the first
    /// tags_attributes.Length entries of that row. The string values themselves are shared with the
    /// source, and a row shorter than tags_attributes throws IndexOutOfRangeException during
    /// construction.
    /// </summary>
    public class ListCopy
    {
        private List<string[]> source_list;
        /// <summary>
        /// Public and reassigned by Action, so the empty list set first in the constructor is
        /// replaced before construction ends and DestinationList returns the copied rows.
        /// </summary>
        public List<string[]> dest_list;
        public List<string[]> DestinationList
        {
            get { return this.dest_list; }
        }
        /// <summary>
        /// Round-trips the rows through a rectangular array: list_to_array fixes the width at
        /// tags_attributes.Length and array_to_list cuts it back into separate rows.
        /// </summary>
        private void Action()
        {
            string[,] array = list_to_array(source_list);
            dest_list = array_to_list(array);
        }
        /// <summary>
        /// The source list is read only during this call, and every row is copied into a new array,
        /// so later changes to the source list or its rows do not reach dest_list.
        /// </summary>
        public ListCopy(List<string[]> source_list)
        {
            this.source_list = source_list;
            dest_list = new List<string[]>();
            Action();
        }
        /// <summary>
        /// Returns one row per entry of the first dimension, each as long as the second dimension;
        /// an array with zero rows gives an empty list.
        /// </summary>
        private List<string[]> array_to_list(string[,] array)
        {
            List<string[]> dest_list = new List<string[]>();
            string[] array_obj = null;
            for (int i = 0; i < array.GetLength(0); i++)
            {
                // A fresh array is made on each pass, so the added rows never share storage with
                // one another or with the source.
                array_obj = new string[array.GetLength(1)];
                for (int j = 0; j < array.GetLength(1); j++)
                    array_obj[j] = array[i, j];
                dest_list.Add(array_obj);
            }
            return dest_list;
        }
        /// <summary>
        /// Copies column j of every row for each j below tags_attributes.Length, so extra columns
        /// in a row are dropped; a null row throws NullReferenceException.
        /// </summary>
        private string[,] list_to_array(List<string[]> collection)
        {
            string[,] array = new string[collection.Count, XMLConstants.tags_attributes.Length];
            for (int i = 0; i < collection.Count; i++)
                for (int j = 0; j < XMLConstants.tags_attributes.Length; j++)
                    array[i, j] = collection[i][j];
            return array;
        }
    }
    /// <summary>
    /// Fixes the attribute names and their order: the position of a name in tags_attributes is the
    /// column index used in every component row, so inserting or reordering names shifts the
    /// columns that ListCopy and Constants.cxlop read. The two-column tables pair a property name
    /// with a value that starts as an empty string.
    /// </summary>
    public class XMLConstants
    {
        /*     =====================        Имена Атрибутов            =============================         */
        public static string[] tags_attributes =
        {
            "UniqueID", "ComponentName", "File",
            "Конфигурация", "Обозначение", "Наименование",
            "Раздел_Сп", "Fitted", "DM_PhysicalDesignator", "Footprint", "X", "Y",
            "Z", "Layer", "StandOff", "Rotation", "NormalVector",
            "Формат", "Примечание", "Код_документа",
            "Позиция", "Board_filename", "Кол-во слоев", "Толщина, мм", "BOARD_OUTLINE", "DRILLED_HOLES",
            "BOARD_CUTOUT", "Количество","Ед.изм.","Перв.Примен.", "Part Number", "Статус",
            "ComponentConfiguration", "Transform", "PDMPath", "ConisioLink", "StandartDoc", "Manufacturer", "ManufacturerCountry", "ProductCode"
        };
        //========================        Атрибуты ЧЕРТЕЖА           ==========================

        public static string[,] XmlDocumentProperties =
        {
            { "Раздел_Сп", "" }, { "Вид_документа_PCB", "" }, { "Вид_документа_SCH", "" }, { "Тип_документа", "" }, { "Вид_документа", "" }, {"Дата_изменения", "" },
            { "Дата_изменения_ПЭ3", "" }, { "Дата_изменения_ВП", "" }, { "Дата_изменения_СП", "" }, { "Код_документа", "" }, { "Код_документа_PCB", "" },
            { "Код_документа_SCH", "" },{ "Литера", "" },{ "Литера2", "" },{ "Литера3", "" }, { "Наименование", "" }, { "Наименование_PCB", "" }, {"Номер_документа_изменение", "" },
            {"Номер_документа_изменение_ПЭ3", "" }, {"Номер_документа_изменение_ВП", "" }, { "Номер_документа_изменение_СП", "" },
            {"Обозначение", "" }, { "Обозначение_PCB", "" }, { "Обозначение_SCH", "" }, { "Перв.Примен.", "" }, { "Порядковый_номер_изменения", "" }, {"Порядковый_номер_изменения_ПЭ3", "" },
            {"Порядковый_номер_изменения_ВП", "" }, { "Порядковый_номер_изменения_СП", "" },{"Примечание", "" }, { "Проект", "" }, { "Раздел", "" },
            {"Раздел_PCB", "" }, { "Раздел_SCH", "" }, {"Указания_изменение", "" }, { "Указания_изменение_ПЭ3", "" }, {"Указания_изменение_ВП", "" },
            {"Указания_изменение_СП", "" }, { "Формат_PCB", "" }, { "Характер_работы", "" }, { "Шифр_PCB", "" },{ "п_Доп_графа", "" },
            {"п_Доп_графа_Р", "" }, {"п_Н_контр", "" }, {"п_Н_контр_Р", "" }, {"п_Пров", "" }, {"п_Пров_Р", "" }, {"п_Т_Контр", "" },
            {"п_Разраб", "" }, {"п_Разраб_Р", "" }, {"п_Утв", "" }, {"п_Утв_Р", "" }, {"Project_filename", "" }, {"Project_Name", "" }
        };
        /// <summary>
        /// Name/value pairs for board-level attributes; each name here also appears in
        /// tags_attributes.
        /// </summary>
        public static string[,] pcb_attributes =
        {
            { "Обозначение", "" }, { "Наименование", "" }, {"Раздел_Сп", "" }, {"Fitted", "" },
            {"Board_filename", "" }, { "Кол-во слоев", "" }, { "Толщина, мм", "" }, {"BOARD_OUTLINE", "" },
            {"DRILLED_HOLES", "" }, { "BOARD_CUTOUT", "" }
        };
        /// <summary>
        /// Same text as Constants.it_board and as a tags_attributes entry; asm_filename likewise
        /// repeats the Обозначение column name.
        /// </summary>
        public static string it_board = "Board_filename";
        public static string asm_filename = "Обозначение";
        // Names in tags_attributes that the sorting and list code index rows by.
        public static string CONFIG = "Конфигурация";
        public static string NOTATION = "Обозначение";
        public static string NOMEN = "Наименование";
        public static string FITTED = "Fitted";
        public static string DM_PD = "DM_PhysicalDesignator";
        public static string POSITION = "Позиция";
        public XMLConstants() { }
    }
    
    /// <summary>
    /// Static-only holder: the private constructor blocks instances, so members are reached through
    /// the class name. Besides fixed tables it keeps public mutable static fields that any caller
    /// can change.
    /// </summary>
    public class Constants
    {
        /*     =====================        Имена Атрибутов            =============================         */
        public static string it_board = "Board_filename";
        public static string[] podrazdel_spec_name = { "Документация", "Комплексы", "Сборочные единицы", "Детали",
                                                        "Стандартные изделия","Прочие изделия","Материалы","Комплекты"};
        public static string[] dynamic_field = null;

        public static List<string> standart_groups = new List<string>();

        private Constants() { }

        /// <summary>
        /// Получение чистого обозначения из платы
        /// </summary>
        public static string design_from_text(string x)
        {
            // Returns the leading non-digit text of the designator with the digits of its first
            // number removed, e.g. "C21-1" gives "C", and "R" with no digits gives "R".
            string design = "";
            //C21-1

            /// отделяем начальные буквы вместе с первым числом
            Regex reg = new Regex(("[\\D]*[\\d]*"));
            string str = null;
            // The pattern can match an empty string, so Success holds for any non-null input and
            // str is never left null; an empty input gives an empty match and an empty result. A
            // null input makes Regex.Match throw ArgumentNullException.
            Match mtch = reg.Match(x);
            if (mtch.Success)
            {
                str = mtch.Groups[0].Value;
                design = str;//получается "C21"
            }
            /// отделяем цифры
            reg = new Regex("[\\d]+");
            // Searches only the leading piece found above, so text after the first number, such as
            // "-1", never affects the result.
            mtch = reg.Match(str);
            if(mtch.Success)
            {
                str = mtch.Groups[0].Value;         // получается "21"
                design = design.Replace(str,"");    // получается "C"
            }
            
            // When the designator begins with a digit, the first number is the whole piece and
            // gets removed, so "1R" gives an empty prefix.
            return design;
        }
        /// <summary>
        /// Merges identical PCB components into one row per group. A group shares Fitted,
        /// Наименование, Обозначение and the designator letter prefix. Quantity is set to the group
        /// size and DM_PhysicalDesignator to the folded range string. Rows are mutated in place and
        /// removed from the passed list. If the first remaining row already has a Количество value,
        /// the remaining rows are returned as is, preceded by the rows merged so far.
        /// </summary>
        public static List<string[]> cxlop(List<string[]> list)
        {
            /*  для печатных плат  */
            
            List<string[]> alist = new List<string[]>();
            // Holds the group of the current head row; it is rebuilt on each pass.
            List<string[]> sub_list = new List<string[]>();
            // Each pass consumes the head row and every row in its group, so the list shrinks
            // until it is empty or until a row with a quantity reaches the head.
            while (list.Count > 0)
            {
                string[] item = list[0];
                // The value returned on this path is the passed list object itself, now holding
                // the merged rows first, rather than alist.
                if (!item[Array.IndexOf(XMLConstants.tags_attributes, "Количество")].Equals(""))
                {
                    list.InsertRange(0, alist);
                    return list;
                }
                string designators = "";
                // FindAll keeps list order, so the head row, which always matches its own keys, is
                // sub_list[0] and the count is at least one. The keys are joined with &, so all
                // four comparisons run for every row.
                sub_list = list.FindAll(delegate (string[] item2)
                {
                    return item2[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals(item[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")]) &
                    item2[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")].Equals(item[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")]) &
                    item2[Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")].Equals(item[Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")]) &
                    design_from_text(item2[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")]).Equals(design_from_text(item[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")]));
                });
                // Always true here, because a non-empty value returned above; the count is written
                // as text, e.g. four matching rows give "4".
                if (item[Array.IndexOf(XMLConstants.tags_attributes, "Количество")].Equals(""))
                    item[Array.IndexOf(XMLConstants.tags_attributes, "Количество")] = "" + sub_list.Count;
                // sub_list[0] is the head row whose quantity was just set, so this test passes and
                // every designator of the group is collected, each preceded by a comma.
                if (!sub_list[0][Array.IndexOf(XMLConstants.tags_attributes, "Количество")].Equals(""))
                {
                    for (int i = 0; i < sub_list.Count; i++)
                    {
                        designators = designators + "," + sub_list[i][Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")];
                    }
                }
                // Trimming the commas keeps Split from producing an empty first entry, e.g.
                // ",C3,C1,C2" becomes "C3,C1,C2".
                designators = designators.Trim(',');
                string[] temp_array = designators.Split(',');
                // Sorted with Comparers.SortObozn, then joined again with commas for spisok, which
                // splits and sorts once more.
                Array.Sort(temp_array, new Comparers.SortObozn());
                designators = "";
                foreach (string temp in temp_array)
                    designators = designators + "," + temp;
                // spisok leaves a trailing comma, removed here; e.g. C1, C2, C3 and C5 give
                // "C1-C3,C5" when the sort places them in that order.
                designators = spisok(designators.Trim(',')).Trim(',');

                // The head row now stands for the whole group, carrying its count and folded
                // designator list.
                item[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")] = designators;

                alist.Add(item);
                // Removes the head row and its group. The head row's designator has just been
                // replaced, but the new text starts with one of the group's designators, so
                // design_from_text still returns the same prefix and the same rows match.
                list.RemoveAll(delegate (string[] xx)
                {
                    return xx[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals(item[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")]) &
                    xx[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")].Equals(item[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")]) &
                    xx[Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")].Equals(item[Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")]) &
                    design_from_text(xx[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")]).Equals(design_from_text(item[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")]));
                });
            }
            // Reached when the list empties; an empty input returns an empty list without any
            // pass.
            return alist;
        }
        /// <summary>
        /// Folds a comma-separated list of designators into runs: three or more consecutive numbers
        /// become first and last joined by "-", while single items and pairs stay separate. E.g.
        /// "C1,C2,C3,C5" gives "C1-C3,C5," and "C1,C2" gives "C1,C2,". The result keeps a trailing
        /// comma. Only the numbers are compared, so callers pass designators sharing one prefix. An
        /// empty input returns an empty string; an item with no digits makes int.Parse throw
        /// FormatException.
        /// </summary>
        private static string spisok(string l)
        {
            if (l.Equals(""))
                return "";
            string[] st_mas = l.Split(',');
            Array.Sort(st_mas, new Comparers.SortObozn());

            string[,] mas = new string[st_mas.Length, 2];
            string g = null;
            int count = 0;

            Regex reg = null;
            for (int i = 0; i < st_mas.Length; i++)
            {
                reg = new Regex("\\d+");
                mas[i, 0] = reg.Replace(st_mas[i], "");

                reg = new Regex("[^\\d+]");
                // Keeps only the digits, and any plus signs, of each designator, since the class
                // excludes digits and '+'; e.g. "C21" gives "21".
                mas[i, 1] = reg.Replace(st_mas[i], "");
            }

            string res_string = "";
            reg = new Regex("[^\\d+]");
            // Compares each item with the next, so the last item is handled after the loop through
            // g.
            for (int i = 0; i < mas.GetLength(0) - 1; i++)
            {
                int c_i = int.Parse(reg.Replace(mas[i, 1], ""));
                int cu = int.Parse(reg.Replace(mas[i + 1, 1], ""));

                // count is the number of consecutive steps in the current run; zero means item i
                // starts a new run and is written out.
                if (count == 0)
                    res_string = res_string + "," + st_mas[i];

                // For C1,C2,C3,C5 the steps 1 to 2 and 2 to 3 raise count to 2, then 3 to 5 breaks
                // the run.
                if (cu == c_i + 1)
                    count++;
                else
                {
                    // A run of three or more closes with "-" and its last item, giving ",C1-C3"; a
                    // run of two writes its second item after a comma, so pairs stay listed.
                    if (count > 1)
                        res_string = res_string + "-" + st_mas[i];
                    if (count == 1)
                        res_string = res_string + "," + st_mas[i];
                    count = 0;
                }
                // g tracks the item after i, which after the last pass is the final item.
                g = st_mas[i + 1];
            }
            // With a single item the loop does not run, so g is set here and "C1" gives "C1,".
            if (mas.GetLength(0) == 1)
                g = st_mas[0];
            // Closes the final run the same way as inside the loop: after a pair or a lone item, g
            // follows a comma; after a longer run, it follows "-".
            if (count == 1 | count == 0)
                res_string = res_string + "," + g + ",";
            else
                res_string = res_string + "-" + g + ",";
            // Drops the leading comma; the trailing one stays for the caller to trim.
            res_string = res_string.Substring(1, res_string.Length - 1);
            return res_string;

        }
        /// <summary>
        /// Returns the power-of-ten exponent for an SI prefix from the si table, e.g. "к" gives 3
        /// and "мк" gives -6. The comparison is case-sensitive, so "М" and "м" give 6 and -3. An
        /// unknown prefix returns 0, the same as the empty-prefix row.
        /// </summary>
        public static int get_si_stepen(string pristavka_si, string e)
        {
            for (int i = 0; i < Constants.si.GetLength(0); i++)
                if (string.Compare(Constants.si[i, 0], pristavka_si, false)==0)
                    return int.Parse(si[i, 1]);
            return 0;
        }
        /*     =====================        Мелкие глобальные константы            =============================         */

        public static bool isFirst = true;


        public static bool isRef = false;
        public static int air = 0;


        public static int position = 0;
        public static string[] standarts_names = { "ISO", "DIN", "ГОСТ", "ОСТ" };

        /// <summary>
        /// Pairs a reference-designator letter code of one to three letters with a group name; the
        /// last row has an empty code.
        /// </summary>
        public static string [,] devices_type =
        {
            { "A","Устройства"}, { "AA","Регуляторы тока"},
            { "AK","Блоки реле"}, { "AKS","Устройства"}, { "B","Преобразователи"},
            { "BA","Громкоговорители"}, { "BB","Датчики Холла"}, { "BC","Сельсин-датчики"}, { "BD","Детекторы ионизирующих излучений"},
            { "BE","Сельсин-приемники"}, { "BF","Телефоны"}, { "BG","Датчики"}, { "BH","Датчики Холла"}, { "BK","Тепловые датчики"},
            { "BL","Фотоэлементы"}, { "BM","Микрофоны"}, { "BN","Датчик магнитного поля"},{ "BP","Дачтики давления"},
            { "BQ","Кварцевые резонаторы, пьезоэлементы"}, { "BR","Датчики частоты вращения"},{ "BS","Звукосниматели"},
            { "BV","Датчик скорости"}, { "C","Конденсаторы"}, { "CB","Батареи конденсаторов силовые"}, { "CG","Блоки конденсаторов зарядные"},
            { "D","Микросхемы"}, { "DA","Микросхемы"},{ "DD","Микросхемы"}, { "DS","Микросхемы"}, { "DT","Микросхемы"},
            { "E","Элементы разные"}, { "EK","Нагревательные элементы"}, { "EL","Лампы осветительные"}, { "ET","Пиропатроны"},
            { "F","Разрядники, предохранители, устройства  защитные"}, { "FA","Элементы защиты по току"}, { "FL","Фильтры"},
            { "FP","Элементы защиты по току инерционного действия"}, { "FU","Предохранители плавкие"}, { "FV","Элементы защиты по напряжению"},
            { "G","Генераторы"}, { "GB","Батареи"}, { "GC","Синхронные компенсаторы"}, { "GE","Возбудители генератора"},
            { "H","Устройства индикации"},
            { "HA","Приборы звуковой сигнализации"}, { "HG","Индикаторы символьные"}, { "HL","Приборы световой сигнализации"},
            { "HLA","Табло сигнальные"},{ "HLG","Лампы сигнальные с зеленой линзой"}, { "HLR","Лампы сигнальные с красной линзой"},
            { "HLW","Лампы сигнальные с белой линзой"}, { "HV","Индикаторы ионные и полупроводниковые"},
            { "I","Устройства"}, { "J", "Джамперы"},
            { "K","Реле"}, { "KA","Реле токовые"}, { "KCC","Реле команды включения"}, { "KCT","Реле команды отключения"},
            { "KH","Реле указательные"}, { "KK","Реле электротепловые"}, { "KL","Реле промежуточные"},{ "KM","Контакторы, магнитные пускатели"},
            { "KT","Реле времени"}, { "KV","Реле напряжения"},
            { "L","Катушки индуктивности"}, { "LL","Дроссели люминесцентного освещения"}, { "LM","Обмотки возбуждения электродвигателей"},
            { "LR","Реакторы"}, { "M","Двигатели"},{ "MA","Электродвигатели"},
            { "P","Приборы измерительные"}, { "PA","Дроссели люминесцентного освещения"}, { "PC","Счетчики импульсов"},
            { "PF","Частотометры"}, { "PI","Счетчики активной энергии"}, { "PK","Счетчики реактивной энергии"}, { "PR","Омметры"},
            { "PS","Регистрирующие приборы"}, { "PT","Измерители времени"},{ "PV","Вольтметры"}, { "PW","Ваттметры"},
            { "Q","Выключатели и разъединители в силовых цепях"}, { "QF","Выключатели автоматические"},{ "QK","Короткозамыкатели"},
            { "QS","Разъединители"}, { "R","Резисторы"},{ "RK","Терморезисторы"}, { "RN","Резисторы"}, { "RP","Потенциометры"},
            { "RR","Реостаты"}, { "RS","Шунты измерительные"}, { "RU","Варисторы"},
            { "S","Переключатели"}, { "SA","Переключатели"},{ "SB","Выключатели кнопочные"}, { "SF","Выключатели кнопочные"},
            { "SL","Выключатели, срабатыающие от уровня"}, { "SP","Выключатели, срабатыающие от давления"},
            { "SQ","Выключатели, срабатыающие от положения"},{ "SR","Выключатели, срабатыающие от от частоты вращения"},
            { "SK","Выключатели, срабатыающие от температуры"},
            { "T","Трансформаторы"}, { "TA","Трансформаторы тока"}, { "TS","Электромагнитные стабилизаторы"}, { "TV","Трансформаторы напряжения"},
            { "U","Модуляторы"}, { "UB","Модуляторы"}, { "UF","Преобразователи частоты"}, { "UG","Блоки питания"}, { "UR","Демодуляторы"},{ "UI","Дискриминаторы"},
            { "UZ","Выпрямители, генераторы частоты, инверторы, преобразователи частотные"},
            { "V","Приборы электровакуумные и полупроводниковые"}, { "VD","Диоды"}, { "VL","Приборы электровакуумные"},
            { "VS","Тиристоры"}, { "VT","Транзисторы"},
            { "W","Линии и элементы СВЧ, Антенны"}, { "WA","Антенны"}, { "WE","Ответвители"}, { "WK","Короткозамыкатели"},
            { "WS","Вентили"}, { "WT","Трансформаторы, неоднородности, фазовращатели"}, { "WU","Аттенюаторы"},
            { "X","Соединения контактные"}, { "XA","Контакты скользящие, токосъемники"}, { "XP","Вилки"}, { "XS","Розетки"},
            { "XT","Соединения разборные"}, { "XW","Соединители выскочастотные"},
            { "Y","Устройства механические с электромагнитным приводом"}, { "YA","Электромагниты"}, { "YB","Тормоза с электромагнитным приводом"},
            { "YC","Муфты с электромагнитным приводом"}, { "YH","Электромагнитные патроны"},
            { "Z","Фильтры, ограничители"}, { "ZC","Фильтры"}, { "ZL","Фильтры"}, { "ZQ","Фильтры"},
            {"","Прочие покупные"}
        };
        /// <summary>
        /// Document property names with initially empty values; the change-record fields come in
        /// plain, СП and ПЭ3 variants.
        /// </summary>
        public static string[,] docs_settings =
        {
            {"Проект",""}, { "Обозначение",""},{ "Перв.Примен.",""},{ "Наименование",""},
            { "Вид_документа", "" }, { "Код_документа",""},{ "Раздел",""},{ "Литера",""},
            { "п_Н_контр",""},{ "п_Утв",""},{ "Характер_работы",""},{ "п_Доп_графа",""},{ "Примечание",""},{ "п_Разраб",""},{ "п_Пров",""},
            { "Порядковый_номер_изменения",""},{ "Указания_изменение",""},{ "Номер_документа_изменение","" },
            { "Порядковый_номер_изменения_СП",""},{ "Указания_изменение_СП",""},{ "Номер_документа_изменение_СП","" },
            { "Порядковый_номер_изменения_ПЭ3",""},{ "Указания_изменение_ПЭ3",""},{ "Номер_документа_изменение_ПЭ3","" }
        };
        /// <summary>
        /// SI prefixes paired with their exponent stored as text, parsed by get_si_stepen; the
        /// field is private, and in this class only that method reads it. The empty prefix maps to
        /// 0.
        /// </summary>
        static string[,] si =
{
            {"д", "-1" }, //десятая
            {"с", "-2" }, //сотая
            {"м", "-3" }, //милли
            {"мк", "-6" }, //микро
            {"н", "-9" }, //нано
            {"п", "-12" }, //пико
            {"ф", "-15" }, //фемто
            {"а", "-18" }, //атто
            {"з", "-21" }, //зепто
            {"и", "-24" }, //иокто
            { "", "0"},
            {"да", "1" }, //дека
            {"г", "2" }, //гекто
            {"к", "3" }, //кило
            {"М", "6" }, //мега
            {"Г", "9" }, //гига
            {"Т", "12" }, //тэра
            {"П", "15" }, //пэта
            {"Э", "18" }, //экса
            {"З", "21" }, //зетта
            {"И", "24" }, //йотта
        };
    }

    /// <summary>
    /// A designator name with a value; ordering and the paired equality comparer both use Name
    /// only, so Value never affects sorting or matching.
    /// </summary>
    public class DesignatorDevice : IComparable<DesignatorDevice>
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public DesignatorDevice(string Name,string Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
        /// <summary>
        /// Culture-sensitive comparison of Name through string.Compare; a null Name sorts first,
        /// while a null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(DesignatorDevice other)
        {
            return string.Compare(this.Name, other.Name);
        }
    }
    /// <summary>
    /// Treats two DesignatorDevice objects as equal when their Name strings match exactly, so
    /// Distinct or a HashSet using it keeps the first object per name.
    /// </summary>
    public class DesignatorDeviceEqualityComparer : IEqualityComparer<DesignatorDevice>
    {
        /// <summary>
        /// Ordinal, case-sensitive string equality; a null x.Name throws NullReferenceException,
        /// and a null y.Name gives false.
        /// </summary>
        bool IEqualityComparer<DesignatorDevice>.Equals(DesignatorDevice x, DesignatorDevice y)
        {
            return x.Name.Equals(y.Name);
        }
        /// <summary>
        /// Every object hashes to 0, which agrees with Equals for any names, so hashed collections
        /// put all items in one bucket and test each lookup against stored items with Equals.
        /// </summary>
        int IEqualityComparer<DesignatorDevice>.GetHashCode(DesignatorDevice obj)
        {
            return 0;
        }

    }
}
