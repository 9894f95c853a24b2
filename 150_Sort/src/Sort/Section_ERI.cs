/*
 * Orders passive components by values parsed from their names. PassiveERISort wraps each element's
 * "Наименование" in an ERI, sorts those wrappers and rebuilds the list in their order. ERI
 * extracts a base name, a nominal scaled by its SI prefix, a voltage, a tolerance and a body word.
 * StringDoubleValue separately reads the leading decimal number of a string, accepting comma or
 * dot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
namespace Sort
{
    class PassiveERISort : Sort.ISort
    {
        /// <summary>
        /// Unit text handed to every ERI, which looks for it right after the nominal.
        /// </summary>
        private String ed_izm;
        private List<String[]> sorted_elements = new List<string[]>();
        private List<ERI> sorted_elements_ERI = new List<ERI>();
        public PassiveERISort(String ed_izm)
        {
            this.ed_izm = ed_izm;
        }

        List<string[]> ISort.sort(List<string[]> elements)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                sorted_elements_ERI.Add(new ERI(elements[i][Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")], ed_izm));
                // The list is re-sorted after each Add; only the order left after the last pass is
                // used.
                sorted_elements_ERI.Sort();
            }
            sorted_elements = new List<string[]>();
            for (int i = 0; i < sorted_elements_ERI.Count; i++)
            {
                // Matching is by exact full name, so all elements sharing a name are taken at that
                // name's first sorted position, and the RemoveAll keeps later wrappers with the
                // same name from adding them a second time.
                sorted_elements.AddRange(elements.FindAll(x=>x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")].Equals(sorted_elements_ERI[i].NameComponent)));
                elements.RemoveAll(x=>x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")].Equals(sorted_elements_ERI[i].NameComponent));
            }
            // The caller's list object is refilled rather than replaced, so every reference to it
            // sees the sorted order.
            elements.Clear();
            elements.AddRange(sorted_elements);
            return elements;
        }

    }
    /// <summary>
    /// Sort key parsed from one component name. The constructor runs the parsers in a fixed order
    /// because each cuts its matched text out of small_name; that leaves the first remaining word
    /// as the base name and the second as the body.
    /// </summary>
    class ERI : IComparable<ERI>
    {
        protected String full_name;
        String[] split_name;
        protected String small_name;
        protected double nominal;
        protected String ed_izm;
        protected int admission;
        protected double voltage;
        protected String body;
        protected String other_params;
        /// <summary>
        /// Maps SI prefix text to its power of ten. The lookup is case-sensitive, so "м" and "М"
        /// are different entries, and the empty prefix gives 0.
        /// </summary>
        private String[,] si = {
                                {"д", "-1"},
                                {"с", "-2"}, 
                                {"м", "-3"}, 
                                {"мк", "-6"}, 
                                {"н", "-9"}, 
                                {"п", "-12"}, 
                                {"ф", "-15"}, 
                                {"а", "-18"}, 
                                {"з", "-21"}, 
                                {"и", "-24"},
                                {"","0"},
                                {"да","1"},
                                {"г","2"},
                                {"к","3"},
                                {"М", "6"},
                                {"Г","9"},
                                {"Т","12"},
                                {"П","15"},
                                {"Э","18"},
                                {"З","21"},
                                {"И","24"}
                            };
        public String NameComponent
        {
            get
            {
                return full_name;
            }
        }
        public ERI(String izdelie, String ed_izm)
        {
            full_name = izdelie;
            this.ed_izm = ed_izm;
            small_name = full_name;
            get_nominal();
            get_voltage();
            get_admission();
            get_body_and_name();
        }

        /// <summary>
        /// Returns the power of the first entry exactly equal to the text; unknown text also gives
        /// 0, which scales like no prefix at all.
        /// </summary>
        private int get_si_stepen(string pristavka_si)
        {

            for (int i = 0; i < si.GetLength(0); i++)
            {
                if (String.Compare(si[i, 0], pristavka_si,false) == 0)
                {
                    return Int32.Parse(si[i, 1]);
                }
            }
            return 0;
        }

        private void get_nominal()
        {
            // A non-word character such as a space must come before the digits, and ed_izm sits
            // inside a character class, so the match ends at any single character of the unit. For
            // "Резистор 10 кОм ±5%" with unit "Ом" the match is " 10 кОм".
            Regex x = new Regex(@"[\W]+[\d]+[,]?[\d]*[\D]*[" + ed_izm + "]");
            Match m = x.Match(full_name);
            String s = null;
            String num = null;
            if (m.Success)
            {
                s = m.Groups[0].Value;
            }
            x = new Regex(@"[\d]+[,]?[\d]*");
            if (s != null)
            {
                // Replacing with a space keeps the words on each side apart for the later
                // whitespace split.
                small_name = full_name.Replace(s, " ");
                m = x.Match(s);
                if (m.Success)
                {
                    // Dot and comma are both turned into the current culture's decimal separator,
                    // so Double.Parse reads the number either way.
                    num = m.Groups[0].Value.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                                            .Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    nominal = Double.Parse(num);
                }
                String pristavka_si = null;
                x = new Regex(@"[\D]+[" + ed_izm + "]");
                m = x.Match(s);
                int pow = 0;
                if (m.Success)
                {
                    // In the example " кОм" trims to "кОм", and removing "Ом" leaves "к", which
                    // maps to 3, so the nominal 10 becomes 10000.
                    num = m.Groups[0].Value.Trim();
                    pristavka_si = num.Replace(ed_izm, "");
                    pow = get_si_stepen(pristavka_si);
                    nominal *= Math.Pow(10, pow);
                }

            }

            if (s != null) small_name = small_name.Replace(s, "");
        }
        private void get_voltage()
        {
            // Finds a number followed by text ending in the Cyrillic "В", with an optional
            // non-word character on each side. Its digits become the voltage, and the text before
            // "В" is looked up as a prefix to scale it.
            Regex x = new Regex(@"[\W]?[\d]+[,]?[\d]*[\s]*[\D]*[В][\W]?");
            Match m = x.Match(full_name);
            String s = null;
            if (m.Success)
            {
                s = m.Groups[0].Value;
            }
            x = new Regex(@"[\d]+[,]?[\d]*");
            String num = null;
            if (s != null)
            {
                if (small_name != null) small_name = small_name.Replace(s, " ");
                m = x.Match(s);
                if (m.Success)
                {
                    num = m.Groups[0].Value.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                        .Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    if (num != null)
                    {
                        voltage = Double.Parse(num);
                    }
                }
            }
            x = new Regex(@"[\D]*[В]");
            String pristavka_si = null;
            if (s != null)
            {
                m = x.Match(s);
                if (m.Success)
                {
                    pristavka_si = m.Groups[0].Value.Replace("В", "");
                    if (pristavka_si != null)
                    {
                        voltage *= Math.Pow(10, get_si_stepen(pristavka_si));
                    }
                }
            }
        }
        private void get_admission()
        {
            // Tolerance: one character from the class "(±|+)", which admits the parentheses and
            // bar as well as ± and +, then digits and any percent signs.
            Regex x = new Regex(@"[(±|+)][\d]+[%]*");
            Match m = x.Match(full_name);
            String s = null;
            if (m.Success)
            {
                s = m.Groups[0].Value;
                // Cut from small_name so that only name and body words remain for
                // get_body_and_name.
                small_name = small_name.Replace(s, "");
            }
            if (s != null)
            {
                Regex y = new Regex(@"[\D]");
                String num = null;
                m = y.Match(s);
                if (m.Success)
                {
                    num = m.Groups[0].Value;
                }
                if (num != null)
                {
                    s = y.Replace(s, "");
                }
                // All non-digits have been stripped, so "±5%" gives admission 5.
                admission = int.Parse(s);
            }
        }
        private void get_body_and_name()
        {
            if (small_name != null)
            {
                // In the example the text left is "Резистор  " (two spaces). It splits into
                // "Резистор" and an empty body.
                split_name = Regex.Split(small_name, @"\s+");
                small_name = split_name[0];
                if (split_name.Length > 1)
                {
                    body = split_name[1];
                }
            }
            else
            {
                small_name = full_name;
            }
        }

        /// <summary>
        /// Orders by base name, then nominal, voltage and tolerance, then body when both sides have
        /// one, and last by full name.
        /// </summary>
        public int CompareTo(ERI o)
        {
            if (small_name.Equals(o.small_name))
            {
                if (nominal == o.nominal)
                {
                    if (voltage == o.voltage)
                    {
                        if (admission == o.admission)
                        {
                            // When either body is missing, the full names decide and the body
                            // comparison is skipped.
                            if ((body != null) & (o.body != null))
                            {
                                if (body.Equals(o.body))
                                {
                                    return full_name.CompareTo(o.full_name);
                                }
                                else
                                {
                                    return body.CompareTo(o.body);
                                }
                            }
                            else
                            {
                                return full_name.CompareTo(o.full_name);
                            }
                        }
                        else
                        {
                            return admission - o.admission;
                        }
                    }
                    else
                    {
                        return voltage.CompareTo(o.voltage);
                    }
                }
                else
                {
                    return nominal.CompareTo(o.nominal);
                }
            }
            else
            {
                return small_name.CompareTo(o.small_name);
            }
        }
    }
    /// <summary>
    /// Reads the leading number of a quantity string. Spaces are removed, then leading digits with
    /// optional comma- or dot-separated digit groups are parsed; any other start leaves Value at 0.
    /// For "1,5 кг" the text becomes "1,5кг" and Value is 1.5.
    /// </summary>
    class StringDoubleValue
    {
        String regex_string;
        /// <summary>
        /// [,|.] is a character class, so a vertical bar also counts as a separator in the match.
        /// </summary>
        String reg_ex_string = @"^([\d]+)([,|.][\d]+)*";
        double value;
        public double Value
        {
            get
            {
                return value;
            }
        }
        public StringDoubleValue(String rstring)
        {
            regex_string = rstring;
            Regex x = new Regex(reg_ex_string);
            regex_string = regex_string.Replace(" ", "").Trim();
            String s = null;

            if (x.IsMatch(regex_string))
            {
                Match m = x.Match(regex_string);
                if (m.Success)
                {
                    s=m.Groups[0].Value.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                                    .Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                }
                // TryParse sets value to 0 when the text cannot be parsed, so this never throws on
                // bad input.
                Double.TryParse(s, out value);
                
            }
        }
    }
}
