/*
 * Builds its result in a list field: every row whose "Fitted" column is "1", then every row with
 * "0", each in input order. Rows with any other value are left out, and the input list is not
 * changed.
 */
using System;
using System.Collections.Generic;
namespace Sort
{
    class UpDownSort : Sort.ISort
    {
        List<String[]> null_elements = new List<string[]>();
        List<String[]> one_elements = new List<string[]>();
        List<String[]> all_elements = new List<string[]>();
        public List<string[]> sort(List<string[]> elements)
        {
            one_elements = elements.FindAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Fitted")].Equals("1"));
            null_elements= elements.FindAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Fitted")].Equals("0"));
            
            all_elements.AddRange(one_elements);
            all_elements.AddRange(null_elements);
                
            return all_elements;
        }

    }

}
