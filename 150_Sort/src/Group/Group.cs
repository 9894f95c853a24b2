/*
 * Splits element rows (string arrays) into sections by the device kind of their physical
 * designator, and builds display and plural group names for standard items.
 * OtherElementsGroup.group fills a DeviceCatalog with each distinct designator, sorts it, then for
 * each catalog entry gathers the matching rows into a PerechenForSpecification section. Each row's
 * designator is read at the index of "DM_PhysicalDesignator" within XMLConstants.tags_attributes,
 * so rows must follow that attribute order. Group_St_Izd copies its names from a St_Izd once, in
 * the constructor, and orders items by item name, then standard, then standard number.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Sort;
using SpisokSpace;
using ConstantSpace;

namespace Group
{
    /// <summary>
    /// Группировка элементов
    /// </summary>
    public interface IGroup
    {
        /// <summary>
        /// Implementations turn flat element rows into an ordered list of sections; the
        /// OtherElementsGroup version also removes the grouped rows from the list it is given.
        /// </summary>
        List<Spisok> group(List<string[]> elements);
    }

    /// <summary>
    /// подгруппа ТС
    /// </summary>
    class Group_St_Izd : IComparable<Group_St_Izd>
    {
        /// <summary>
        /// Номер стандарта
        /// </summary>
        private int standart_num = 0;
        /// <summary>
        /// Название изделия
        /// </summary>
        private string name_izd = "";
        /// <summary>
        /// Название стандарта
        /// </summary>
        private string standart_name = "";
        /// <summary>
        /// Полное название
        /// </summary>
        private string full_name = "";
        /// <summary>
        /// Название группы
        /// </summary>
        private string group_name = "";
        /// <summary>
        /// Стандарт
        /// </summary>
        private string full_standart_name = "";
        /// <summary>
        /// Информация об стандартном изделии
        /// </summary>
        private St_Izd izdelie;

        /// <summary>
        /// Имя изделия
        /// </summary>
        public string Name
        {
            get
            {
                return name_izd;
            }
        }

        /// <summary>
        /// Имя стандарта
        /// </summary>
        public string StandartName
        {
            get
            {
                return standart_name;
            }
        }

        /// <summary>
        /// Номер стандарта
        /// </summary>
        public int StandartNum
        {
            get
            {
                return standart_num;
            }
        }

        /// <summary>
        /// Полное название
        /// </summary>
        public string FullName
        {
            get
            {
                return full_name;
            }
        }

        /// <summary>
        /// Полное название группы
        /// </summary>
        public string GroupName
        {
            get
            {
                return group_name;
            }
        }

        /// <summary>
        /// Полное название стандарта
        /// </summary>
        public string FullStandartName
        {
            get
            {
                return full_standart_name;
            }
        }

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="stand">Информация об стандартном изделии</param>
        public Group_St_Izd(St_Izd stand)
        {
            name_izd = stand.SmallNameDevice;
            standart_name = stand.StandartName;
            standart_num = stand.StandartNumber;
            full_standart_name = stand.FullStandartName;
            izdelie = stand;
            // For example, name "Винт", standard "ГОСТ" and number 17473 give "Винт ГОСТ 17473"; a
            // zero number is treated as absent, giving "Винт ГОСТ".
            full_name = name_izd+" " + standart_name;
            if (standart_num != 0)
                full_name += " " + standart_num;
            // Trim drops the separator left when the item or standard name is empty.
            full_name = full_name.Trim();
            // Must run after name_izd and full_standart_name are set, because the group name is
            // built from both.
            get_group_name();
        }

        /// <summary>
        /// Возвращение существительного и имени
        /// </summary>
        /// <param name="name">Имя</param>
        /// <returns>Имя во множественном числе</returns>
        private string return_name(string name)
        {
            // Pairs of singular ending and plural replacement; rows are tried in order and the
            // first ending that matches wins, so earlier rows take precedence.
            string[,] mass = new string[,] 
            {
             {"т", "ты"}, {"са", "сы"}, {"ка", "ки"}, {"ко", "ки"}, {"ч", "чи"}, 
             {"на", "ны"}, {"н", "ны"}, {"цо", "ца"}, {"ток", "тки"}, {"ва", "вы"},
             { "ик", "ики"}, {"ба", "бы"}, {"лок", "лки"}, {"п", "пы"}, {"дь", "ди"},
             {"ая", "ые"}, {"ое", "ые"}, {"ый", "ые"}
            };

            Regex com = null;
            // For example, "Кнопка" ends in "ка" and becomes "Кнопки"; a word matching no row, or
            // an empty string, is returned unchanged.
            for(int i =0; i < mass.GetLength(0);i++)
            {
                com = new Regex(mass[i, 0] + "$");
                if (com.Match(name).Success)
                {
                    name = com.Replace(name, mass[i, 1]);
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Сбор имени подгруппы
        /// </summary>
        private void get_group_name()
        {
            // Each whitespace-separated word is pluralised on its own, so "Винт" plus standard
            // "ГОСТ 17473" becomes "Винты ГОСТ 17473".
            Regex com = new Regex(@"\s+");
            string[] names = com.Split(name_izd);
            for (int i = 0; i < names.Length; i++)
                group_name += " "+return_name(names[i]);
            // The leading space added before the first word is removed here, and the final Trim
            // covers an empty full_standart_name.
            group_name = group_name.Trim() + " "+full_standart_name;
            group_name = group_name.Trim();
        }

        /// <summary>
        /// Сравнение подгруппы
        /// </summary>
        /// <param name="srav">Подгруппа</param>
        /// <returns>Результат сравнения</returns>
        public int CompareTo(Group_St_Izd srav)
        {
            // Different item names order by ordinary string comparison of name_izd.
            if (name_izd.Equals(srav.name_izd))
            {
                if (standart_name.Equals(srav.standart_name))
                {
                    // Same item and standard name: order by the difference of standard numbers, so
                    // 1491 sorts before 17473, with full_name as the tie breaker.
                    if (standart_num == srav.standart_num)
                        return full_name.CompareTo(srav.full_name);
                    else
                        return standart_num - srav.standart_num;
                }
                else
                    standart_name.CompareTo(srav.standart_name);
            }
            else return name_izd.CompareTo(srav.name_izd);

            return full_name.CompareTo(srav.full_name);
        }
    }

    /// <summary>
    /// Группировка остальных элементов
    /// </summary>
    class OtherElementsGroup : IGroup
    {
        /// <summary>
        /// Recreated on every call to group, so no catalog contents carry over between calls.
        /// </summary>
        private DeviceCatalog dc;

        /// <summary>
        /// Группировка изделий
        /// </summary>
        /// <param name="elements">Изделия</param>
        /// <returns>Сгруппированные изделия</returns>
        public List<Spisok> group(List<string[]> elements)
        {
            List<Spisok> result = new List<Spisok>();
            dc = new DeviceCatalog();

            // Registers each distinct designator once, using the designator itself as both key and
            // value; the lookup returning null marks one not yet added.
            for (int i = 0; i < elements.Count; i++)
            {
                string des = Constants.design_from_text((elements[i])[Array.IndexOf<string>(XMLConstants.tags_attributes, 
        "DM_PhysicalDesignator")]);
                if(dc.GetDeviceDyDesinator(Constants.design_from_text((elements[i])[Array.IndexOf<string>(XMLConstants.tags_attributes,
        "DM_PhysicalDesignator")]))==null)
                    dc.AddElement(des, des);
            }

            // Sorting here fixes the order in which sections are emitted.
            dc.Sort();

            PerechenForSpecification razdel = null;
            // Snapshot of catalog keys taken after sorting; the loop below walks them in that
            // order.
            string[] design_razdel = dc.Designators;
            for(int ind_discr = 0;ind_discr < design_razdel.Length; ind_discr++)
            {
                // формирование списка изделий в разделе
                string current_design_razdel_name = dc.GetDeviceDyDesinator(design_razdel[ind_discr]);
                // Rows are grouped by the catalog value their designator maps to, not by the raw
                // designator text.
                List<string[]> temp_list_element = elements.FindAll(delegate(string[] x)
                {
                    // A row whose designator has no catalog entry would make this lookup return
                    // null before Equals is called.
                    return dc.GetDeviceDyDesinator(Constants
                        .design_from_text((x)[Array.IndexOf<string>(XMLConstants.tags_attributes,
        "DM_PhysicalDesignator")])).Equals(current_design_razdel_name);
                });

                // создание раздела
                razdel = new PerechenForSpecification(dc.GetDeviceDyDesinator(current_design_razdel_name), temp_list_element);
                // добавление раздела
                if(temp_list_element.Count > 0)
                    result.Add(razdel);
                // удаление всех добавленных элементов
                elements.RemoveAll(delegate(string[] x)
                {
                    // Removing the rows just placed in a section shrinks the caller's list, so
                    // later passes only scan rows not yet grouped.
                    return dc.GetDeviceDyDesinator(Constants.design_from_text((x)[Array.IndexOf<string>(XMLConstants.tags_attributes,
        "DM_PhysicalDesignator")])).Equals(current_design_razdel_name);
                });
            }

            // Contains one section per catalog entry that matched at least one row, in sorted
            // catalog order.
            return result;
        }
    }
}
