/*
 * Flattens the element rows of each section of the first specification into one list and finds the
 * position number a circuit designator has in a given configuration. Designator fields may hold
 * lists and ranges such as "R1, R2, R10-R12". Before any comparison, raspars expands these into
 * single designators.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

using SpisokSpace;
using ConstantSpace;

namespace SpaceXML
{
    public class Positions
    {
        private SP[] specifications = null;

        private List<string[]> all = new List<string[]>();    // ALL CONFIGURATION ELEMENTS
        
        private void Initialization() { }

        public Positions(SP[] specifications)
        {
            this.specifications = specifications;
            Initialization();
            make_all_elements();
        }

        /// <summary>
        /// Gathers the elements of each section of conf and of its direct subsections; subsections
        /// nested deeper are not included.
        /// </summary>
        private List<string[]> get_conf_elements(Spisok conf)
        {
            List<string[]> elements = new List<string[]>();
            

            List<Spisok> razdels = conf.razdels;

            for (int i = 0; i < razdels.Count; ++i)
            {
                if (razdels[i].elements.Count != 0)
                    elements.AddRange(razdels[i].elements);

                if (razdels[i].razdels.Count != 0)
                    for (int j = 0; j < razdels[i].razdels.Count; ++j)
                        elements.AddRange(razdels[i].razdels[j].elements);                
            }

            return elements;
        }

        // RS1-RS20
        private string[] get_designators(string s)
        {
            // For "RS1-RS20": tmp_1 = "RS1", tmp_2 = "-RS20", prefix tmp_3 = "RS" and start 1, so
            // the length is 20 - 1 + 1 = 20, giving RS1 through RS20. A leading space left by
            // Split is trimmed from the prefix and accepted by Convert.ToInt32.
            string tmp_1 = null, tmp_2 = null, tmp_3 = "";
            int tmp_4 = 0;
            Regex regex = new Regex(@"^[\D]*[\d]+");
            Match match = regex.Match(s);
            if (match.Success)
            {              
                tmp_1 = match.Captures[0].Value; // RS1
            }

            regex = new Regex(@"[-][\D]*[\d]+");
            match = regex.Match(s);
            if (match.Success)
            {
                tmp_2 = match.Captures[0].Value; // -RS20
            }

            regex = new Regex(@"^[\D]*");
            match = regex.Match(tmp_1);
            if (match.Success)
            {
                tmp_3 = match.Captures[0].Value.Trim(); // R
            }           

            tmp_4 = Convert.ToInt32(tmp_1.Replace(tmp_3, "")); // 1

            // An end below the start gives a negative length and throws; the end may omit the
            // prefix, as in R3-5, which yields R3, R4, R5.
            string[] result = new string[Convert.ToInt32(tmp_2.Replace(tmp_3, "").Replace("-", "")) - tmp_4 + 1];
            for (int i = 0; i < result.Length; ++i)
            {
                result[i] = tmp_3 + (tmp_4 + i);
            }

            return result;
        }
        // R1, R2, R3, R4, R5, R10-R15, RS1-RS3 etc
        private string[] raspars(string x)
        {
            // Parts without a hyphen are kept trimmed; for example, "R1, R10-R12" becomes R1, R10,
            // R11, R12.
            string[] current = x.Split(',');
            List<string> temp = new List<string>();
            foreach (string element in current)
            {
                if (element.IndexOf("-") == -1)
                    temp.Add(element.Trim());
                else
                    temp.AddRange(get_designators(element).ToList<string>());
            }

            return temp.ToArray();
        }


        private void make_all_elements()
		{
            List<Spisok> collection = new List<Spisok>();
            // Only the first SP, the configurations, is read; each of its razdels is flattened
            // with get_conf_elements.
            collection.AddRange((specifications[0] as Spisok).razdels);
            
            foreach (Spisok item in collection)
            {

                all.AddRange(get_conf_elements(item));
            }
        }

        public string position_element_search(string designator, string variant_name)
        {
            // Each row's designator field is expanded again on every call; a row matches when its
            // expanded list contains designator exactly.
            List<string[]> tmp = all.FindAll(delegate (string[] x){ return (Array.IndexOf(raspars(x[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")]), designator) != -1); });
            // Returns the string "0" when no row carries the designator.
            if (tmp.Count == 0) return "0";

            List<string[]> result = tmp.FindAll(delegate (string[] x) { return x[Array.IndexOf(XMLConstants.tags_attributes, "Конфигурация")].Equals(variant_name); });

            // With no row for variant_name, the row of configuration "-00" is used; if that is
            // missing too, Find returns null and indexing it throws. When several rows match, the
            // first in list order wins.
            if (result.Count == 0)
                return tmp.Find(delegate (string[] x) { return x[Array.IndexOf(XMLConstants.tags_attributes, "Конфигурация")].Equals("-00"); })[Array.IndexOf(XMLConstants.tags_attributes, "Позиция")];
            else
                return result[0][Array.IndexOf(XMLConstants.tags_attributes, "Позиция")];
        }        
    }
}
