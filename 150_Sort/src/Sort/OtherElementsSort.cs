/*
 * Sorting step that passes the whole list to Constants.cxlop and returns its result, also keeping
 * it in a field.
 */
using System;
using System.Collections.Generic;
using ConstantSpace;
namespace Sort
{
    class OtherElementsSort:ISort
    {
        List<String[]> elements;

        List<String[]> ISort.sort(List<String[]> elements)
        {
            this.elements = Constants.cxlop(elements);
            return this.elements;
        }

    }
}
