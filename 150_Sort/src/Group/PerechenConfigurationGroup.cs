/*
 * Splits elements into list sections keyed by the name a DeviceCatalog gives each element's
 * physical designator. A first pass registers each designator the catalog does not yet know,
 * mapping it to itself. After the catalog is sorted, a second pass walks its designators in order,
 * collects the matching elements into a RazdelPerechen and removes them from the input list. The
 * caller's list therefore comes back without every element that was placed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SpisokSpace;
using ConstantSpace;
namespace Group
{
    class PerechenConfigurationGroup : IGroup
    {
        
        List<Spisok> razdels = new List<Spisok>();


        private DeviceCatalog dc = null;

        List<Spisok> IGroup.group(List<string[]> elements)
        {
            RazdelPerechen razdel = null;
            // A fresh catalog on each call, so designators from an earlier input do not carry
            // over.
            dc = new DeviceCatalog();
            foreach(String[] item in elements)
            {
                String designator = Constants.design_from_text(item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "DM_PhysicalDesignator")]);
                if (dc.GetDeviceDyDesinator(Constants.design_from_text(item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "DM_PhysicalDesignator")])) == null)
                {
                    dc.AddElement(designator, designator);                    
                }
            }
            dc.Sort();
            String[] uniq_designators=dc.Designators;
            for (int i = 0; i < uniq_designators.Length; i++)
            {
                String current_design_razdel_name = dc.GetDeviceDyDesinator(uniq_designators[i]);
                //Выборка элементов для раздела
                List<String[]> current_design_razdel_items = elements.FindAll(x =>  dc.GetDeviceDyDesinator(Constants.design_from_text(x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "DM_PhysicalDesignator")])).Equals(current_design_razdel_name));
                razdel = new RazdelPerechen(dc.GetDeviceDyDesinator(current_design_razdel_name), current_design_razdel_items);
                // When two designators map to the same section name, the first claims all the
                // elements and the removal below leaves none for the second, so that empty
                // duplicate is skipped here.
                if (current_design_razdel_items.Count > 0)
                {
                    razdels.Add(razdel);
                }
                //Удаление разложеных элементов из общего списка элементов
                elements.RemoveAll(x => dc.GetDeviceDyDesinator(Constants.design_from_text(x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "DM_PhysicalDesignator")])).Equals(current_design_razdel_name));
            }
               
            

           
            return razdels;
        }
    }
}
