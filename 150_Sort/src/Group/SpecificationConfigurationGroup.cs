/*
 * Builds one specification section for each name in Constants.podrazdel_spec_name, in that order,
 * holding the elements whose "Раздел_Сп" column contains that name as a substring. Empty sections
 * are kept, the input list is not changed, and an element whose column contains several names goes
 * into each of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SpisokSpace;
using ConstantSpace;
namespace Group
{
    class SpecificationConfigurationGroup : IGroup
    {

        List<Spisok> IGroup.group(List<string[]> elements)
        {
            List<Spisok> razdels = new List<Spisok>();
            foreach (String razdel_name in Constants.podrazdel_spec_name)
            {
                Razdel_sp razdel;
                razdel = new Razdel_sp(razdel_name, (from String[] x in
                                                       elements.FindAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Раздел_Сп")].IndexOf(razdel_name) > -1) select x).ToList());
                razdels.Add(razdel);
            }
            return razdels;
        }
    }
}
