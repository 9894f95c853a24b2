/*
 * Sorts the list in place with a SortArray comparer built from the indices of the "Обозначение",
 * "Наименование", "DM_PhysicalDesignator" and "Fitted" columns, in that order, and returns the
 * same list instance.
 */
using System;
using System.Collections.Generic;
using ConstantSpace;
using Comparers;
namespace Sort
{
    class ComputerSort : Sort.ISort
    {
        public List<string[]> sort(List<string[]> elements)
        {
            // Array.IndexOf gives -1 for a tag that is not in XMLConstants.tags_attributes.
            int[] oSort = { Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Обозначение")        ,
                                   Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")      ,
                                   Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "DM_PhysicalDesignator"),
                                   Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Fitted")};
            SortArray comparer_array = new SortArray(oSort);
            elements.Sort(comparer_array);
            return elements;
        }
    }
}
