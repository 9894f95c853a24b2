/*
 * Provides ISort strategies that filter or reorder rows, each row being a string array whose
 * columns are found by looking names up in ConstantSpace.XMLConstants.tags_attributes. NotSort
 * returns the list it was given. The other sorts first pass the input through Constants.cxlop and
 * work on what that returns. DocumentationSort drops rows by their FITTED value. AssemDetailsSort
 * orders rows with Comparers.SortArray over four columns. StandartSort orders rows by the names
 * St_Izd extracts from NOMEN and keeps rows with the same NOMEN next to each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sort
{
    /// <summary>
    /// Pass-through strategy: the caller gets back the same list object, with no reordering or
    /// filtering.
    /// </summary>
    class NotSort : ISort
    {
        public List<string[]> sort(List<string[]> elements)
        {
            return elements;
        }
    }//NotSort class

    class DocumentationSort : ISort
    {
        List<string[]> ISort.sort(List<string[]> elements)
        {

            List<string[]> elements_temp = null;
            elements_temp = ConstantSpace.Constants.cxlop(elements);
            // Drops every row whose FITTED column is exactly the string "0"; any other value keeps
            // the row.
            elements_temp.RemoveAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.FITTED)].Equals("0"));
            return elements_temp;
        }
    }//DocumentationSort class

    class AssemDetailsSort : ISort
    {
        /// <summary>
        /// Groups rows by NOTATION. Each pass takes the first row left in the pool as the base and
        /// pulls out every row whose NOTATION contains the base NOTATION as a substring. Those rows
        /// are then shortened as described below. Groups are appended in the order their base rows
        /// appear.
        /// </summary>
        private List<string[]> replace_obozn(string[][] array)
        {
            List<string[]> entries = null;
            List<string[]> result_temp = new List<string[]>();
            List<string[]> all_elements_temp = array.ToList();
            while (all_elements_temp.Count > 0)
            {
                var base_element_temp = all_elements_temp[0];
                // The base row contains its own NOTATION, so it is always among the matches. At
                // least one row leaves the pool on each pass, which is what ends the while loop.
                entries = all_elements_temp.FindAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)].IndexOf(base_element_temp[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)]) != -1);
                all_elements_temp.RemoveAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)].IndexOf(base_element_temp[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)]) != -1);

                for (int i = 0; i < entries.Count; i++)
                {
                    string[] tempStringArray = entries[i];
                    if (tempStringArray[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)].IndexOf(base_element_temp[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)]) != -1)
                    {
                        // Rows equal to the base keep their NOTATION. For example, with base
                        // "АБВ.001" a row holding "АБВ.001-01" becomes "-01". The string arrays
                        // are changed in place, so the caller's rows change too.
                        if (!tempStringArray[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)].Equals(base_element_temp[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)]))
                        {
                            tempStringArray[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)] = tempStringArray[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)].Replace(base_element_temp[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION)], "");
                        }
                        entries[i] = tempStringArray;
                    }
                }
                result_temp.AddRange(entries);
            }
            return result_temp;
        }
        public List<string[]> sort(List<string[]> elements)
        {
            List<string[]> elements_temp = null;
            elements_temp = ConstantSpace.Constants.cxlop(elements);
            // Column indices handed to SortArray in priority order: NOTATION, then DM_PD, then
            // FITTED, then the column named "ComponentName".
            var sort_criteria = new int[] { System.Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOTATION),
                System.Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.DM_PD),
                System.Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.FITTED),
                System.Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "ComponentName")};
            // Any exception thrown while sorting is swallowed, and the list is returned in
            // whatever order it has at that point.
            try
            {
                elements_temp.Sort(new Comparers.SortArray(sort_criteria));
            }
            catch
            {
                return elements_temp;
            }
            return elements_temp;
        }
    }//AssemDetailsSort class

    class StandartSort : ISort
    {
        /// <summary>
        /// These lists belong to the instance and are never cleared inside sort. Results therefore
        /// build up across calls on one instance. Razdel_sp and PerechenForSpecification create a
        /// fresh StandartSort for each section.
        /// </summary>
        private List<St_Izd> list_standart = new List<St_Izd>();
        private List<string[]> standart_elements;
        private List<string[]> sorted_elements = new List<string[]>();
        private List<string[]> temp_elements = new List<string[]>();

        List<string[]> ISort.sort(List<string[]> elements)
        {
            St_Izd standart_element;//объект-структура сортиуемого элемента

            this.standart_elements = ConstantSpace.Constants.cxlop(elements);

            for (int i = 0; i < this.standart_elements.Count; i++)//распарсиваем значения передаанного набора
            {
                // Each row's NOMEN text is parsed into an St_Izd. List.Sort without a comparer
                // needs St_Izd to be comparable, and it re-sorts the whole list after every
                // addition.
                standart_element = new St_Izd(this.standart_elements[i][Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOMEN)]);
                this.list_standart.Add(standart_element);
                this.list_standart.Sort();
            }

            List<string> sort_standart_names = new List<string>();//набор отсортированных наименований

            for (int i = 0; i < list_standart.Count; i++)//создаем набор отсортированных наименований
            {
                sort_standart_names.Add(list_standart[i].StandartDevicesName);
            }

            // Distinct keeps the first occurrence of each name, so the sorted order survives while
            // repeated names collapse.
            sort_standart_names = sort_standart_names.Distinct().ToList();

            for (int i = 0; i < sort_standart_names.Count; i++)
            {
                // Rows are picked by exact equality between NOMEN and the extracted name. Only
                // rows whose NOMEN equals one of those names reach sorted_elements, in the order
                // of the sorted names.
                temp_elements = standart_elements.FindAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, ConstantSpace.XMLConstants.NOMEN)].Equals(sort_standart_names[i]));
                sorted_elements.AddRange(temp_elements);
            }
            return sorted_elements;
        }
    }
}
