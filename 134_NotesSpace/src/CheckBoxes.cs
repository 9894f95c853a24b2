/*
 * Adds one checkbox column per project variant to an existing grid, and turns the grid's rows back
 * into records for export. The constructor stores the grid, the column tags, the variant names and
 * the element list, which is the same list object and not a copy. It then calls Initialization at
 * once, so the grid must already hold one row per element, in the same order. Initialization sets
 * each checkbox from the flag stored after the tag fields, or from the default. VariantCollection
 * later reads one variant's checkbox column row by row and reshapes each element into the export
 * tag layout.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace NotesSpace
{
    /// <summary>
    /// Класс для работы с чекбоксами.
    /// </summary>
    public class CheckBoxes
    {
        private string[] tags, variants;
        private DataGridView table;
        private string razdel_sp;
        private List<string[]> XMLElements, elements;
        /// <summary>
        /// Used for a checkbox when an element has no stored flag for a variant. Also used for the
        /// Fitted field when VariantCollection gets a name that is not in variants.
        /// </summary>
        private bool check_default_value = true;

        /// <summary>
        /// Получение значения галочки по умолчанию.
        /// </summary>
        public bool CheckBoxDefaultValue
        {
            get { return check_default_value; }
        }

        /// <summary>
        /// Метод получения текущей колекции элементов таблицы.
        /// </summary>
        /// <param name="conf_name"> Название класса. </param>
        /// <param name="external_tags"> Заголовки таблицы сохраняемых в XML. </param>
        /// <returns> Колекция элементов. </returns>
        public List<string[]> VariantCollection(string conf_name, string[] external_tags)
        {

            // This is -1 when conf_name is not one of the variants; Fitted then takes the default
            // instead of reading a grid column.
            int index = System.Array.IndexOf(variants, conf_name);
            XMLElements = new List<string[]>();
            for (int i = 0; i < elements.Count; i++)
            {
                string[] xmlelement = new string[external_tags.Length],
                        element = elements[i];

                // Copies each tag into its slot in external_tags, and Наименование also fills
                // UniqueID. Every tag, plus Fitted, Раздел_Сп, Формат and Примечание, must exist
                // in external_tags, because IndexOf gives -1 otherwise and the indexing throws.
                for (int j = 0; j < tags.Length; j++)
                    switch (tags[j])
                    {
                        case "Обозначение":
                            xmlelement[System.Array.IndexOf(external_tags, "Обозначение")] = element[System.Array.IndexOf(tags, "Обозначение")];
                            break;
                        case "Наименование":
                            xmlelement[System.Array.IndexOf(external_tags, "UniqueID")] = element[System.Array.IndexOf(tags, "Наименование")];
                            xmlelement[System.Array.IndexOf(external_tags, "Наименование")] = element[System.Array.IndexOf(tags, "Наименование")];
                            break;
                        default:
                            xmlelement[System.Array.IndexOf(external_tags, tags[j])] = element[System.Array.IndexOf(tags, tags[j])];
                            break;
                    }

                // Checkbox columns start right after the tag columns, so with 4 tags variant index
                // 1 is column 5. The bool is written as "1" or "0".
                if (index == -1) xmlelement[System.Array.IndexOf(external_tags, "Fitted")] = System.Convert.ToInt16(check_default_value).ToString();
                else xmlelement[System.Array.IndexOf(external_tags, "Fitted")] = System.Convert.ToInt16((bool)table.Rows[i].Cells[tags.Length + index].Value).ToString();

                xmlelement[System.Array.IndexOf(external_tags, "Раздел_Сп")] = razdel_sp;

                // Slots with no matching tag are still null at this point, so they become empty
                // strings before the Trim calls below.
                for (int j = 0; j < xmlelement.Length; j++)
                {
                    if (xmlelement[j] == null) xmlelement[j] = "";
                }

                // A format longer than two characters, such as "А4, А3", moves into the note. Note
                // "x" becomes "А4, А3; x" and Формат becomes "*)". A single format such as "А4"
                // stays where it is. Notes.Set_Elements reverses this when reading.
                if (xmlelement[System.Array.IndexOf(external_tags, "Формат")].Trim().Length > 2)
                {
                    if (xmlelement[System.Array.IndexOf(external_tags, "Примечание")].Trim().Length > 0)
                        xmlelement[System.Array.IndexOf(external_tags, "Примечание")] = xmlelement[System.Array.IndexOf(external_tags, "Формат")] + "; " + xmlelement[System.Array.IndexOf(external_tags, "Примечание")];
                    else xmlelement[System.Array.IndexOf(external_tags, "Примечание")] = xmlelement[System.Array.IndexOf(external_tags, "Формат")];

                    xmlelement[System.Array.IndexOf(external_tags, "Формат")] = "*)";
                }

                XMLElements.Add(xmlelement);
            }
            return XMLElements;
        }

        /// <summary>
        /// Appends one 30-pixel checkbox column per variant after the tag columns, then sets each
        /// row's checkboxes. Example with 4 tags, 2 variants and an element of length 5: column 4
        /// gets element[4] converted ("1" gives true), and column 5 gets the default because
        /// element[5] does not exist.
        /// </summary>
        private void Initialization()
        {
            for (int i = 0; i < variants.Length; i++)
            {
                DataGridViewCheckBoxColumn dvdc = new DataGridViewCheckBoxColumn();
                dvdc.Width = 30;
                dvdc.HeaderText = variants[i];
                table.Columns.Add(dvdc);
            }

            for (int i = 0; i < elements.Count; i++)
            {
                string[] element = elements[i];
                for (int j = 0; j < variants.Length; j++)
                {
                    if (tags.Length + j >= element.Length) table.Rows[i].Cells[j + tags.Length].Value = check_default_value;
                    else
                    {
                        // Stored flags are numeric strings; a non-numeric string throws
                        // FormatException here.
                        table.Rows[i].Cells[j + tags.Length].Value = System.Convert.ToBoolean(System.Convert.ToInt32(elements[i][tags.Length + j]));
                    }
                }
            }
        }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="razdel_sp"> Раздел спецификации. </param>
        /// <param name="table"> Ссылка на таблицу. </param>
        /// <param name="tags"> Заголовки таблицы. </param>
        /// <param name="variants"> Имена в состав. </param>
        /// <param name="elements"> Колекция элементов. </param>
        public CheckBoxes(string razdel_sp, DataGridView table, string[] tags, string[] variants, List<string[]> elements)
        {
            this.razdel_sp = razdel_sp;
            this.table = table;
            this.tags = tags;
            this.variants = variants;
            this.elements = elements;

            Initialization();
        }
    }
}
