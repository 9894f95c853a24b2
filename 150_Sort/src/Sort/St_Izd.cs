/*
 * Parses a standard part's name into sort keys and orders parts by them. The constructor splits
 * the name on whitespace and runs three parsers in order. get_standart finds the standard word and
 * its number, and get_name takes the item word. get_params reads the diameter and length from the
 * text before the standard, so it needs both earlier results.
 */
using System;

using System.Text.RegularExpressions;
using ConstantSpace;
namespace Sort
{
    public class St_Izd : IComparable<St_Izd>
    {
        private String[] standarts_names = Constants.standarts_names;

        private String full_name;
        private String[] split_name;
        private String standart_name;
        private int standart_oboznach;
        private String full_standart_name;
        private String full_full_standart_name;
        private String name_izdelie;
        private double diametr;
        private double length;
        private String name;
        public String StandartDevicesName
        {
            get { return full_name; }
        }
        public String StandartName
        {
            get { return standart_name; }
        }
        public double Diametr
        {
            get { return diametr; }
        }
        public double Length
        {
            get { return length; }
        }
        public int StandartNumber
        {
            get { return standart_oboznach; }
        }
        public String SmallNameDevice
        {
            get { return name_izdelie; }
        }
        public String FullStandartName
        {
            get { return full_full_standart_name; }
        }
        public String[] StandartsNames
        {
            get { return standarts_names; }
        }
        public St_Izd(String izdelie)
        {
            full_name = izdelie;
            Regex x = new Regex(@"\s+");
            split_name = x.Split(full_name);
            get_standart();
            get_name();
            get_params();
        }
        /// <summary>
        /// Takes the first token that matches a known standard name, case-insensitively; the token
        /// after it gives the number from its leading digits, e.g. "7798-70" gives 7798, else zero.
        /// </summary>
        private void get_standart()
        {
            for (int i = 0; i < split_name.Length; i++)
            {
                if (standart_name != null) break;
                for (int o = 0; o < standarts_names.Length; o++)
                {
                    if (split_name[i].ToLower().Equals(standarts_names[o].ToLower()))
                    {
                        standart_name = split_name[i];
                        Regex n = new Regex(@"\D");
                        String s = (i + 1 < split_name.Length) ? n.Split(split_name[i + 1])[0] : "";
                        Int32.TryParse(s, out standart_oboznach);
                        break;
                    }
                }
            }
            if (standart_name == null) standart_name = "";
            full_standart_name = standart_name + " " + standart_oboznach;
            // With no standard found, standart_name is "" and IndexOf returns 0, so this full name
            // stays empty; a standard at the very start of the name gives the same.
            if (full_name.IndexOf(standart_name) > 0)
            {
                full_full_standart_name = full_name.Substring(full_name.IndexOf(standart_name));
            }
            else
            {
                full_full_standart_name = "";
            }
        }
        private void get_name()
        {
            name_izdelie = (full_name + " ").Replace(full_full_standart_name + " ", "").Trim();
            // The item name is the first word, plus the second word when it contains no digits:
            // "Шайба пружинная ..." keeps both words, while "Винт М3х10 ..." keeps only "Винт".
            name_izdelie = split_name[0];
            Regex n = new Regex(@"\D");
            if ((split_name.Length > 1) && (n.Replace(split_name[1], "").Equals("")))
            {
                name_izdelie = name_izdelie + " " + split_name[1];
            }
        }
        private void get_params()
        {
            Regex x = new Regex(@"[MmМм]");
            // Text before the standard. With no standard found this is empty, and the diameter and
            // length stay 0.
            name = full_name.Substring(0, full_name.IndexOf(standart_name));
            // The item word is removed, then every Latin or Cyrillic M or m, and the rest is
            // trimmed. If "ГОСТ" is a listed standard name, "Винт М3х10 ГОСТ 1234-80" leaves
            // "3х10" here.
            name = String.IsNullOrEmpty(name_izdelie) ? name : x.Replace(name.Replace(name_izdelie, ""), "").Trim();
            // Only a Latin x may follow the digits in this match, so both "3х10" and "3x10" give a
            // diameter of 3.
            Regex y = new Regex(@"[\d]+[,\d]*[x]*");
            Match z = y.Match(name);
            if (z.Success)
            {
                String s = z.Groups[0].Value.Replace("x", "").Replace("х", "");
                diametr = Double.Parse(s);
            }
            // Either x letter, optional spaces, then digits: "х10" gives a length of 10.
            Regex length_regex = new Regex(@"[хx][\s]*[\d]+[,\d]*");
            z = length_regex.Match(name);
            if (z.Success)
            {
                String s = z.Groups[0].Value.Replace("x", "").Replace("х", "");
                length = Double.Parse(s);
            }
        }
        /// <summary>
        /// Orders by item name, then the standard's position in Constants.standarts_names, its
        /// number, diameter, length and full name. The position lookup is exact, while get_standart
        /// matched ignoring case, so a token with different case gets -1 and sorts first.
        /// </summary>
        public int CompareTo(St_Izd srav)
        {
            if (name_izdelie.Equals(srav.name_izdelie))
            {
                if (Array.IndexOf(Constants.standarts_names, standart_name) == Array.IndexOf(Constants.standarts_names, srav.standart_name))
                {
                    if (standart_oboznach == srav.standart_oboznach)
                    {
                        if (diametr == srav.diametr)
                        {
                            if (length == srav.length)
                            {
                                return full_name.CompareTo(srav.full_name);
                            }
                            else
                            {
                                return length.CompareTo(srav.length);
                            }
                        }
                        else
                        {
                            return diametr.CompareTo(srav.diametr);
                        }
                    }
                    else
                    {
                        return standart_oboznach - srav.standart_oboznach;
                    }
                }
                else
                {
                    return Array.IndexOf(Constants.standarts_names, standart_name) - Array.IndexOf(Constants.standarts_names, srav.standart_name);
                }
            }
            else
            {
                return name_izdelie.CompareTo(srav.name_izdelie);
            }
        }

    }
}
