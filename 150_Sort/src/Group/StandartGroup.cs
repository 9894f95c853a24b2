/*
 * Groups standard parts into sections by the group name that Group_St_Izd derives from each
 * element's "Наименование" column. Wrappers are built and sorted before their names are collected
 * and de-duplicated. Those names are also appended to the shared Constants.standart_groups list.
 * Each name then takes its matching elements into a PerechenForSpecification, and those elements
 * are removed from the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sort;
using SpisokSpace;
using ConstantSpace;
namespace Group
{
    class StandartGroup : Group.IGroup
    {
        private List<Spisok> razdels = new List<Spisok>();
        public List<Spisok> group(List<string[]> elements)
        {
            List<Group_St_Izd> group_list = new List<Group_St_Izd>();
            List<String> group_list_instring = new List<String>();
            //Формируем коллекцию группы на основании имени стандартного изделия
            foreach (String[] item in elements)
            {
                Group_St_Izd group_item = new Group_St_Izd(new St_Izd(item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")]));
                group_list.Add(group_item);
            }
            group_list.Sort();
            // Подбиваем список имен групп для раскладки
            foreach (Group_St_Izd item in group_list)
            {
                group_list_instring.Add(item.GroupName);
            }
            group_list_instring = group_list_instring.Distinct().ToList();
            // Appends on every call, so this shared list grows with each input that is grouped.
            Constants.standart_groups.AddRange(group_list_instring);
            //раскладываем в разделы
            for (int i = 0; i < group_list_instring.Count; i++)
            {
                List<String[]> razdel_elements=elements.FindAll(x=>new Group_St_Izd(new St_Izd(x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")])).GroupName.Equals(group_list_instring[i]));
                // A group with no match adds no section; removing the elements placed for each
                // group shrinks the searches for the groups after it.
                if (razdel_elements.Count > 0)
                {
                    razdels.Add(new PerechenForSpecification(group_list_instring[i], razdel_elements));
                }
                //Удаляем добавленные элементы
                elements.RemoveAll(x =>new Group_St_Izd(new St_Izd(x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")])).GroupName.Equals(group_list_instring[i]));
            }
            return razdels;
        }
    }
}
