/*
 * Builds the hierarchical lists behind a specification and an element list from rows of component
 * attributes. A Spisok either holds rows in elements or holds child Spisok objects in razdels. SP
 * and PerechenRoot take one list per configuration variant. Rows that sit at the same index with
 * equal FITTED, NOTATION and NOMEN in every variant become a default configuration, and each
 * variant keeps only its differing rows. Other subclasses choose ISort and IGroup strategies by
 * section name, and Razdel_sp numbers rows through the shared counter Constants.position while
 * Constants.isFirst is set. SP finally copies positions from a Configuration_with_position built
 * over all variant rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ConstantSpace;

namespace SpisokSpace
{
    /// <summary>
    /// Основа для иерархического списка файлов. На верхних уровнях могут быть "разделы" (Документация, Сборочные еденицы, и.т.д), иерархия которых оперделяются значением соответтсвующего атрибута XML-файла Inventor. Предназначен для использования с методом Composite.
    /// </summary>
    public abstract class Spisok
    {
        #region Attributes
        private string name = "";
        /// <summary>
        /// Child lists. The name-and-rows constructor leaves this null until a subclass assigns it,
        /// usually from a grouping strategy.
        /// </summary>
        public List<Spisok> razdels
        {
            get { return this.razdel_spisok; }
            set { razdel_spisok = value; }
        }
        /// <summary>
        /// Rows held directly by this list. Each row is a string array whose columns are located
        /// with Array.IndexOf over XMLConstants.tags_attributes.
        /// </summary>
        public List<string[]> elements
        {
            get { return razdel_elements; }
            set { razdel_elements = value; }
        }
        public string Name { get { return name; } }
        #endregion

        private List<Spisok> razdel_spisok;
        private List<string[]> razdel_elements;
        /// <summary>
        /// Sort and group strategies assigned by subclasses; the base class never calls them
        /// itself.
        /// </summary>
        protected Sort.ISort sortir;
        protected Group.IGroup groupir;


        #region Constructors
        public Spisok(string name, List<string[]> elements)
        {
            this.name = name;
            this.elements = elements;
        }

        /// <summary>
        /// Composite form: Name stays "" and elements stays null, so lists built this way hold
        /// their content only through razdels until a subclass fills elements.
        /// </summary>
        public Spisok(Spisok[] variants)
        {
            razdels = variants.ToList();
        }

        #endregion

    }

    public class SP : Spisok
    {

        /// <summary>
        /// One list per variant. replace_configurations fills each with that variant's differing
        /// rows in regrouped order, and create_all_configuration reads them back.
        /// </summary>
        List<string[]>[] latest_arr;
        /// <summary>
        /// Variant names, saved before create_all_configuration replaces the razdels entries.
        /// </summary>
        private string[] ispolnenie_name;
        #region Methods
        //будем компоновать конфигурации между собой
        private void replace_configurations()//replace
        {
            // Works on each variant's rows as returned by ListCopy. conf[i] shrinks as its rows
            // move into latest_arr[i].
            var conf = new List<string[]>[this.razdels.Count];

            for (var i = 0; i < conf.Length; i++)
            {
                conf[i] = new ListCopy(this.razdels[i].elements).DestinationList;
            }
            List<string[]>[] same_elements = new List<string[]>[conf.Length];
            List<string[]>[] temp = new List<string[]>[conf.Length];
            bool[] flags = new bool[conf.Length];
            string[][] strings_to_cmp = new string[conf.Length][];
            this.latest_arr = new List<string[]>[conf.Length];

            for (var i = 0; i < conf.Length; i++)
            {
                same_elements[i] = null;
                latest_arr[i] = new List<string[]>();
            }

            int current = 0;
            int count = 0;

            // current never advances; each pass removes at least the row at index current from
            // every conf[i]. The loop ends once conf[0] is empty, and every conf[i] must have at
            // least as many rows as conf[0].
            while (current < conf[0].Count)
            {
                for (var i = 0; i < conf.Length; i++)
                {
                    same_elements[i] = new List<string[]>();
                    // Each variant's row at index current becomes the reference row for that
                    // variant in this pass.
                    strings_to_cmp[i] = conf[i][current];
                }

                // Example with A [p, q, p] and B [r, s, r]. c=0 and c=2 match their reference rows
                // in both variants, while c=1 does not. latest_arr gets A [p, p] and B [r, r], and
                // the next pass starts from A [q] and B [s].
                for (var c = current; c < conf[0].Count; c++)
                {

                    count = 0;
                    for (var i = 0; i < conf.Length; i++)
                    {
                        // A variant matches when its row at c equals its own reference row on
                        // FITTED, NOTATION and NOMEN. flags is fully rewritten for every c.
                        if (conf[i][c][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)].Equals(strings_to_cmp[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)])
                            & conf[i][c][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)].Equals(strings_to_cmp[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)])
                            & conf[i][c][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)].Equals(strings_to_cmp[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)]))
                        {
                            flags[i] = true;
                        }
                        else
                        {
                            flags[i] = false;
                        }
                    }

                    foreach (var flag in flags)
                    {
                        if (flag)
                        {
                            count++;
                        }
                    }

                    // The row at c is taken only when every variant matches at that index, which
                    // keeps the lists of all variants parallel.
                    if (count != 0 && count == flags.Length)
                    {
                        for (var i = 0; i < conf.Length; i++)
                        {
                            same_elements[i].Add(conf[i][c]);
                        }
                    }
                }//c loop

                for (var i = 0; i < conf.Length; i++)
                {
                    foreach (var elt in same_elements[i])
                    {
                        // List.Remove compares string arrays by reference, so the exact gathered
                        // row object is removed from conf[i].
                        conf[i].Remove(elt);
                    }

                    // The gathered rows are passed through Constants.cxlop before being appended
                    // to this variant's result.
                    temp[i] = Constants.cxlop(same_elements[i]);
                    latest_arr[i].AddRange(temp[i]);
                }
            }

        }

        //создаем все конфигурации - заменяемые + общие
        private void create_all_configuration()
        {
            List<string[]> conf_def = new List<string[]>();//конфигурация по умолчанию
            // Starts from the first variant's rows. conf_def ends up holding only the rows common
            // to all variants.
            conf_def = new ListCopy(razdels[0].elements).DestinationList;

            List<int> positions_to_remove = new List<int>();
            List<int> positions_to_remove_refs = new List<int>();

            // Every other variant must have at least as many rows as the first, because row i is
            // read from each. positions_to_remove_refs begins with every index and ends with only
            // the common ones.
            for (int i = 0; i < conf_def.Count; i++)
            {
                positions_to_remove_refs.Add(i);
                var str1 = conf_def[i];
                // a starts at 0, so the first variant is compared with itself; that comparison
                // always matches. An index is marked as soon as one variant differs.
                for (int a = 0; a < razdels.Count; a++)
                {
                    var str2 = razdels[a].elements[i];
                    if(!(str1[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)].Equals(str2[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)]) 
                        & str1[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)].Equals(str2[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)])
                        & str1[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)].Equals(str2[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)])))
                    {
                        positions_to_remove.Add(i);
                        break;
                    }
                }
            }
            // Indices were collected in ascending order. Reversing them makes RemoveAt work from
            // the end, so earlier removals do not shift indices still to be removed.
            positions_to_remove.Reverse();
            for (int i = 0; i < positions_to_remove.Count; i++)
            {
                conf_def.RemoveAt(positions_to_remove[i]);
                positions_to_remove_refs.Remove(positions_to_remove[i]);
            }
            // The remaining common indices are put in descending order for the same reason, before
            // they are cut from each variant.
            positions_to_remove_refs.Reverse();
            //Вырезание конфигураций
            int unicates_count = razdels.Count;
            ispolnenie_name = new string[unicates_count];
            for (var i = 0; i < unicates_count; i++)
            {
                // This is the variant's own list, not a copy, so the common rows are removed from
                // it directly.
                var current_razdel = razdels[i].elements;
                ispolnenie_name[i] = razdels[i].Name;
                for (int a = 0; a < positions_to_remove_refs.Count; a++)
                {
                    var pos = positions_to_remove_refs[a];
                    current_razdel.RemoveAt(pos);
                }

                // Each razdels entry must be a Variant for this cast. The rebuilt Variant receives
                // the same name and properties and its remaining rows, and writes its name into
                // their CONFIG column.
                razdels[i] = new Variant(this.ispolnenie_name[i], current_razdel, ((Variant)razdels[i]).Properties);
            }

            //будем компоновать конфигурации между собой
            replace_configurations();
            // Constants.isFirst is read by Razdel_sp.numeration, which assigns positions only
            // while it is true. It is turned off while the variants are rebuilt from latest_arr
            // and restored right after.
            Constants.isFirst = false; //не будем присваивать им номера позиций

            for (var i = 0; i < unicates_count; i++)
            {
                razdels[i] = new Variant(this.ispolnenie_name[i], this.latest_arr[i], ((Variant)razdels[i]).Properties);
            }
            Constants.isFirst = true;//вернем обратно

            //конфигурация по-умолчанию
            var def = new SpecificationConfiguration("Конфигурация по умолчанию", conf_def);
            // With several variants the default configuration is put in front. With a single
            // variant it replaces that variant, whose rows were all common anyway.
            if (this.razdels.Count > 1)
            {
                razdels.Insert(0, def);
            }
            else
            {
                razdels[0] = def;
            }

            //полный список вариантов исполнений
            Constants.isRef = true;
            // Constants.isRef is held true only while the combined list of all variant rows is
            // built.
            var test = new Configuration_with_position(latest_arr);
            Constants.isRef = false;
            // Index 0 is the default configuration and is skipped. Each variant is wrapped as a
            // SpecificationConfiguration, grouped, and given the positions of matching rows in the
            // combined list.
            for (var i = 1; i < this.razdels.Count; i++)
            {
                var inIspolnenie = new SpecificationConfiguration(this.razdels[i].Name, this.razdels[i].elements);
                inIspolnenie.get_positions(test);
                razdels[i] = inIspolnenie;
            }

            //очищаем свой список
            this.elements = new List<string[]>();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// variants must be Variant instances holding parallel rows. All of the restructuring runs
        /// inside the constructor.
        /// </summary>
        public SP(Spisok[] variants) : base(variants)
        {
            create_all_configuration();
        }
        #endregion
    }//SP class

    public class Variant : Spisok
    {
        /// <summary>
        /// Shared by all Variant instances. Every construction advances it by one, including the
        /// rebuilds done in SP.
        /// </summary>
        public static int configuration_count = 0;
        private string number_for_sp = "";
        public string RealNumber { get { return number_for_sp; } }
        private string[,] ConfProperties;

        /// <summary>
        /// Метод для получения значения свойства компонента по данному свойству
        /// </summary>
        /// <param name="property_name">имя свойства</param>
        /// <returns>значение свойства</returns>
        public string GetPropertyValue(string property_name)
        {
            string temp = "";
            // Linear search over the rows of the n-by-2 array: column 0 holds property names and
            // column 1 their values. The first exact name match wins, and a missing name gives "".
            for (var i = 0; i < ConfProperties.GetLength(0); i++)
            {
                if (ConfProperties[i, 0].Equals(property_name))
                {
                    temp = ConfProperties[i, 1];
                    break;
                }
            }

            return temp;
        }
        /// <summary>
        /// Метод записывает конфигурацию во все подчиненные элементы (уже сгрупированные по разделам)
        /// </summary>
        private void WriteConfiguration()
        {
            // Stamps this variant's Name into the CONFIG column of every row it holds.
            elements.ForEach(x => x[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.CONFIG)] = this.Name);
        }

        public string[,] Properties
        {
            get { return ConfProperties; }
        }

        /// <summary>
        /// Order matters: the base constructor stores the rows before WriteConfiguration stamps
        /// them.
        /// </summary>
        public Variant(string variant_name, List<string[]> collection, string[,] doc_prop) : base(variant_name, collection)
        {
            ConfProperties = doc_prop;
            WriteConfiguration();
            // Uses the counter value before the increment. With configuration_count at 3,
            // number_for_sp becomes "-03" and the counter becomes 4.
            number_for_sp = "-0" + configuration_count++;
            if (number_for_sp.Length == 4)
            {
                number_for_sp.Replace("0", "");
            }
        }
    }//Variant class

    public class PerechenRoot : Spisok
    {
        #region Methods
        private void create_configurations()
        {
            List<string[]> conf_def = new List<string[]>();//конфигурация по умолчанию
            List<int> positions_to_remove = new List<int>();
            List<int> positions_to_remove_refs = new List<int>();

            // conf_def is a new list, but AddRange puts the same row arrays into it as the first
            // variant holds.
            conf_def.AddRange(razdels[0].elements);

            // Same common-row test as SP: row i of every variant must equal row i of the first on
            // FITTED, NOTATION and NOMEN.
            for (int i = 0; i < conf_def.Count; i++)
            {
                positions_to_remove_refs.Add(i);
                var str1 = conf_def[i];
                for (int a = 0; a < razdels.Count; a++)
                {
                    var str2 = razdels[a].elements[i];
                    if(!(str1[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)].Equals(str2[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)]) 
                        & str1[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)].Equals(str2[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)])
                        & str1[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)].Equals(str2[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)])))
                    {
                        positions_to_remove.Add(i);
                        break;
                    }
                }
            }
            // Removes the differing indices from the end first, then orders the common indices
            // descending so they can be cut from each variant without shifting.
            positions_to_remove.Reverse();
            for (int i = 0; i < positions_to_remove.Count; i++)
            {
                conf_def.RemoveAt(positions_to_remove[i]);
                positions_to_remove_refs.Remove(positions_to_remove[i]);
            }
            positions_to_remove_refs.Reverse();
            //Вырезание конфигураций
            int unicates_count = razdels.Count;
            string[] unic_names = new string[unicates_count];
            for (var i = 0; i < unicates_count; i++)
            {
                var current_razdel = razdels[i].elements;
                unic_names[i] = razdels[i].Name;
                for (int a = 0; a < positions_to_remove_refs.Count; a++)
                {
                    var pos = positions_to_remove_refs[a];
                    current_razdel.RemoveAt(pos);
                }

                // Each variant is replaced by a PerechenConfiguration holding only its differing
                // rows.
                razdels[i] = new PerechenConfiguration(unic_names[i], current_razdel);
            }
            // The default configuration always ends up at index 0, in front of the variants.
            razdels.Insert(0, new PerechenConfiguration("Конфигурация по-умолчанию", conf_def));
        }
        #endregion

        #region Constructors
        public PerechenRoot(Spisok[] variants) : base(variants)
        {
            // A single variant has nothing to split, so all of its rows become the default
            // configuration.
            if (razdels.Count > 1)
            {
                create_configurations();
            }
            else
            {
                razdels[0] = new PerechenConfiguration("Конфигурация по-умолчанию", razdels[0].elements);
            }
        }

        #endregion

    }//Perechen Root class

    class SpecificationConfiguration : Spisok
    {
        /// <summary>
        /// Combined rows carrying assigned positions, set by get_positions before any lookup.
        /// </summary>
        private List<string[]> element_with_positions;

        #region Methods

        private string get_position(string[] element)
        {
            // A row matches only when FITTED, NOMEN, NOTATION and DM_PD are all equal. The first
            // match supplies the position, and no match gives "".
            List<string[]> temp = element_with_positions.FindAll(x => x[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)].Equals(element[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)])
                & x[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)].Equals(element[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)])
                & x[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)].Equals(element[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)])
                & x[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)].Equals(element[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)]));

            if (temp.Count == 0)
            {
                return "";
            }
            return temp[0][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.POSITION)];
        }
        #endregion

        #region Public methods
        public void get_positions(Configuration_with_position cwp)
        {
            // Must run after construction. The POSITION column of each of this list's own rows is
            // overwritten with the position looked up in cwp.
            this.element_with_positions = cwp.elements;
            for (int i = 0; i < this.elements.Count; i++)
            {
                var element = elements[i];
                elements[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.POSITION)]= get_position(element);
            }
        }

        public SpecificationConfiguration(string name, List<string[]> elements):base(name,elements)
        {
           // Grouping runs in the constructor, so razdels is ready as soon as the object exists.
           groupir = new Group.SpecificationConfigurationGroup();
           this.razdels = this.groupir.group(this.elements);
        }
        #endregion
    }//SpecificationConfiguration class

    class Configuration_with_position
    {
        /// <summary>
        /// Starts as the concatenated rows of all variants, then is replaced by the grouped,
        /// flattened result.
        /// </summary>
        public List<string[]> elements = new List<string[]>();
        private List<string[]>[] list_peremennyx_komponentov;

        #region Methods
        //создаем полный список элементов
        private void create_configuration()
        {

            //полный список наших компонентов (все разделы)
            for (int i = 0; i < list_peremennyx_komponentov.Length; i++)
            {
                // All variant lists are joined in order through ListCopy.
                elements.AddRange(new ListCopy(list_peremennyx_komponentov[i]).DestinationList);
            }

            // POSITION and CONFIG are emptied before Distinct runs, so values in these two columns
            // no longer set rows apart.
            elements.ForEach(x => x[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.POSITION)] = "");//очищаем старую позицию   

            elements.ForEach(x => x[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.CONFIG)] = "");//очищаем старые конфигурации

            //остасляет только уникальные
            elements = elements.Distinct(new Comparers.SortRefConfiguration()).ToList();

            //сортируем
            Constants.isFirst = true;
            // isFirst was just set true, so numbering is enabled while this grouping runs.
            SpecificationConfiguration test = new SpecificationConfiguration("", new ListCopy(elements).DestinationList);
            var res = new List<string[]>();
            var rz = test.razdels;
            // Flattens two levels: each group's own rows, then the rows of each of its subgroups,
            // in group order.
            for (int i = 0; i < rz.Count; i++)
            {
                if (rz[i].elements.Count != 0)
                {
                    res.AddRange(rz[i].elements);
                }
                if (rz[i].razdels.Count != 0)
                {
                    var rz1 = rz[i].razdels;
                    for (int z = 0; z < rz1.Count; z++)
                    {
                        res.AddRange(rz1[z].elements);
                    }
                }
            }

            elements = new ListCopy(res).DestinationList;

        }

        /// <summary>
        /// Writes one comma-separated line per row to the console: CONFIG, POSITION, NOTATION,
        /// NOMEN, DM_PD, FITTED.
        /// </summary>
        private void ShowElements()
        {
            for (int i = 0; i < elements.Count; i++)
            {
                Console.WriteLine(elements[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.CONFIG)] + ","
                    + elements[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.POSITION)] + ","
                    + elements[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)] + ","
                    + elements[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)] + ","
                    + elements[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)] + ","
                    + elements[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)]);
            }
        }
        #endregion

        #region Constructors
        public Configuration_with_position(List<string[]>[] razdel_elements)
        {
            // The array is stored before create_configuration runs, since that method reads it.
            Constants.isFirst = true;
            list_peremennyx_komponentov = razdel_elements;
            this.create_configuration();
        }

        #endregion
    }//Configuration_with_position class

    class PerechenConfiguration : Spisok
    {
        #region Constructors
        public PerechenConfiguration(string name, List<string[]> elements) : base(name, elements)
        {
            // Rows with a blank DM_PD are dropped first; a row with a null DM_PD would throw at
            // Trim.
            this.elements.RemoveAll(item => item[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)].Trim().Equals(""));
            this.elements = Constants.cxlop(this.elements);
            this.groupir = new Group.PerechenConfigurationGroup();
            this.razdels = this.groupir.group(this.elements);
        }
        #endregion
    }//PerechenConfiguration class

    class Razdel_sp : Spisok
    {

        #region Constructors
        public Razdel_sp(string razdel_sp_name, List<string[]> nabor) : base(razdel_sp_name, nabor)
        {
            // The name must be one of these cases. Any other name leaves sortir null, and the sort
            // call below then throws a NullReferenceException.
            switch (razdel_sp_name)
            {
                case "Документация":
                    sortir = new Sort.DocumentationSort();
                    groupir = new Group.NotGroup();
                    break;
                case "Комплексы":
                    sortir = new Sort.AssemDetailsSort();
                    groupir = new Group.NotGroup();
                    break;
                case "Сборочные единицы":
                    sortir = new Sort.AssemDetailsSort();
                    groupir = new Group.NotGroup();
                    break;
                case "Детали":
                    sortir = new Sort.AssemDetailsSort();
                    groupir = new Group.NotGroup();
                    break;
                case "Стандартные изделия":
                    sortir = new Sort.StandartSort();
                    groupir = new Group.StandartGroup();
                    break;
                case "Прочие изделия":
                    sortir = new Sort.OtherElementsSort();
                    groupir = new Group.OtherElementsGroup();
                    break;
                case "Материалы":
                    sortir = new Sort.MaterialsSort();
                    groupir = new Group.NotGroup();
                    break;
                case "Комплекты":
                    sortir = new Sort.DocumentationSort();
                    groupir = new Group.NotGroup();
                    break;
                default:
                    break;
            }

            // Order: sort, group the sorted rows, apply UpDownSort to the section's own rows, then
            // number. When grouping produces any groups, the section's own rows are cleared and
            // the rows live only in the groups.
            elements = this.sortir.sort(elements);
            this.razdels = this.groupir.group(elements);
            sortir = new Sort.UpDownSort();
            elements = sortir.sort(elements);
            if (this.razdels.Count != 0)
            {
                elements.Clear();
            }
            numeration();
        }

        private void numeration()
        {
            // "Документация" is never numbered, and nothing is numbered while Constants.isFirst is
            // false.
            if (!this.Name.Equals("Документация") && Constants.isFirst)
            {
                for (int i = 0; i < this.elements.Count; i++)
                {
                    // Constants.position is a shared counter, so numbering continues across every
                    // section built in turn.
                    Constants.position++;
                    string[] temp = elements[i];
                    temp[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.POSITION)] = Constants.position.ToString();
                    elements[i] = temp;
                    if (i == this.elements.Count - 1)
                    {
                        // After the last row the counter jumps by Constants.air. Example: position
                        // 5 and air 3 give rows 6, 7 and 8 and leave position at 11. An empty list
                        // adds no gap.
                        Constants.position += Constants.air;
                    }
                }


                // Group rows are numbered the same way, with a gap after each group. Own rows are
                // cleared when groups exist, so only one of the two loops does any work.
                for (int r = 0; r < razdels.Count; r++)
                {
                    for (int i = 0; i < razdels[r].elements.Count; i++)
                    {
                        Constants.position++;
                        string[] temp = razdels[r].elements[i];
                        temp[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.POSITION)] = Constants.position.ToString();
                        razdels[r].elements[i] = temp;
                        if (i == razdels[r].elements.Count - 1)
                        {
                            Constants.position += Constants.air;
                        }
                    }
                }

            }
        }

        #endregion
    }//Razdel_sp

    public class RazdelPerechen : Spisok
    {

        #region Methods
        /// <summary>
        /// designators holds every single designator in sorted order. array is a snapshot of the
        /// original rows used for lookups, and new_elements collects the rebuilt rows.
        /// </summary>
        List<String> designators = new List<string>();
        List<string[]> new_elements = new List<string[]>();
        string[][] array;

        private string[] search_element_by_designator(string designator)
        {
            string[] finded = null;
            // The first row whose comma-separated DM_PD list holds the designator exactly is
            // cloned, so later edits leave the original row untouched. No match returns null.
            for (int i = 0; i < array.GetLength(0); i++)
            {
                var dsignators = array[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)].Split(',');
                foreach (var str in dsignators)
                {
                    if (str.Equals(designator))
                    {
                        finded = (string[])array[i].Clone();
                        return finded;
                    }
                }
            }

            return finded;
        }

        private int kol_vo(string s)
        {
            string[] t = null;
            // A single designator counts 1. Any comma means a pair and counts 2, checked before
            // the hyphen.
            if (s.IndexOf("-") == -1 & s.IndexOf(",") == -1)
            {
                return 1;
            }
            if (s.IndexOf(",") != -1)
            {
                return 2;
            }
            if (s.IndexOf("-") != -1)
            {
                // For a range, non-digits are stripped from both ends: "R5-R8" gives 8 - 5 + 1 =
                // 4. An end with no digits makes int.Parse throw.
                t = s.Trim().Split(new string[] { "-" }, StringSplitOptions.None);
                Regex rx = new Regex(@"\D+");
                int st = int.Parse(rx.Replace(t[0], ""));
                return int.Parse(rx.Replace(t[1], "")) - st + 1;
            }
            else
            {
                return 0;
            }
        }
        private void sbor()
        {
            for (int i = 0; i < designators.Count; i++)
            {
                var curent_str = designators[i];
                var curent_elements = search_element_by_designator(curent_str);
                // Rebuilds one row per designator. Two neighbouring plain designators of the same
                // part are merged, so R1, R2 and R3 of one part become "R1,R2" and "R3".
                if (curent_str.IndexOf("-") == -1)
                {
                    if ((i + 1) < designators.Count)
                    {
                        var next_str = designators[i + 1];
                        if (next_str.IndexOf("-") == -1)
                        {
                            var next_elements = search_element_by_designator(next_str);
                            // Rows are the same part when FITTED, NOTATION and NOMEN are equal.
                            if (curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)].Equals(next_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)])
                                & curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)].Equals(next_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOTATION)])
                                & curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)].Equals(next_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)]))
                            {
                                curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)] = curent_str + "," + next_str;
                                // Skips the merged designator so it does not produce its own row.
                                i++;
                                // A designator repeated in the sorted list is kept once instead of
                                // being written as "X,X".
                                if (curent_str.Equals(next_str))
                                {
                                    curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)] = curent_str;
                                }
                            }

                            else
                            {
                                curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)] = curent_str;
                            }
                        }
                        else
                        {
                            curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)] = curent_str;
                        }
                    }
                    else
                    {
                        curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)] = curent_str;
                    }
                }
                else if (curent_str.IndexOf("-") != -1)
                {
                    // A range designator is kept as written and always gets its own row.
                    curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)] = curent_str;
                }
                // The quantity column is filled from the final DM_PD text via kol_vo.
                curent_elements[Array.IndexOf(XMLConstants.tags_attributes, "Количество")] = kol_vo(curent_elements[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)]).ToString();
                new_elements.Add(curent_elements);
            }
        }

        private void raspars()
        {

            for (int i = 0; i < this.elements.Count; i++)
            {
                // Every row's DM_PD is split on commas into single designators, and all of them
                // are pooled.
                var designators_str = this.elements[i][Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)].Split(',');
                for (int j = 0; j < designators_str.Length; j++)
                {
                    designators.Add(designators_str[j]);
                }
            }
            designators.Sort(new Comparers.SortObozn());
            // The snapshot is taken before sbor replaces elements, so lookups still see the
            // original rows.
            array = this.elements.ToArray();
        }
        #endregion


        #region Constructors
        /// <summary>
        /// raspars must run before sbor, because sbor reads designators and array. Afterwards
        /// elements holds only the rebuilt rows.
        /// </summary>
        public RazdelPerechen(string perechen_name, List<string[]> nabor) : base(perechen_name, nabor)
        {
            raspars();
            sbor();
            this.elements = new_elements;
        }
        #endregion

    }//RazdelPerechen class

    class PerechenForSpecification : Spisok
    {
        #region Constructors
        public PerechenForSpecification(string razdel_name, List<string[]> razdel_elements) : base(razdel_name, razdel_elements)
        {
                // The passive-part sorts receive the unit symbol for farads, ohms or henries;
                // every other section gets ComputerSort.
                switch (razdel_name)
                {
                    case "Конденсаторы":
                        sortir = new Sort.PassiveERISort("Ф");
                        break;
                    case "Резисторы":
                        sortir = new Sort.PassiveERISort("Ом");
                        break;
                    case "Катушки индуктивности":
                        sortir = new Sort.PassiveERISort("Гн");
                        break;
                    default:
                        sortir = new Sort.ComputerSort();
                        break;
                }

                // Names in Constants.standart_groups override the switch choice with StandartSort.
                if (Constants.standart_groups.Contains(razdel_name))
                {
                    sortir = new Sort.StandartSort();
                }

                // No grouping happens here: the rows are sorted, then passed through UpDownSort.
                elements = this.sortir.sort(elements);
                sortir = new Sort.UpDownSort();
                elements = sortir.sort(elements);

        }
        #endregion

    }//PerechenForSpecification class

    public class Ispolnenie : Spisok
    {
        #region Methods
        private void element_replace()
        {
            List<string[]> temp = new List<string[]>();
            // Flattens two levels into elements: each group's own rows, then the rows of each of
            // its subgroups, in group order.
            for (int i = 0; i < this.razdels.Count; i++)
            {
                if(this.razdels[i].elements.Count > 0)
                {
                    temp.AddRange(this.razdels[i].elements);
                }
                if(razdels[i].razdels.Count>0)
                {
                    for (int j=0;j< razdels[i].razdels.Count; j++)
                    {
                        temp.AddRange(this.razdels[i].razdels[j].elements);
                    }
                }
            }

            this.elements = temp;
        }
        
        #endregion

        #region Constructors
        public Ispolnenie(string name, List<string[]> elements) : base(name, elements)
        {
            // Grouping runs first, so element_replace can collect rows from the groups it
            // produced.
            this.groupir = new Group.SpecificationConfigurationGroup();
            this.razdels = this.groupir.group(this.elements);
            element_replace();
        }
        #endregion
    }//Ispolnenie class

}
