/*
 * A list variant that writes its own name into every row's "Конфигурация" column and keeps a
 * two-column name/value property table. It takes a suffix from a static counter shared by all
 * instances. Each construction consumes one counter value.
 */
using DXP;
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using ConstantSpace;
using System.Windows;

namespace MelnotroCollection
{
    class Variant : Spisok
    {
        public string RealNumber { get { return number_for_sp; } }

        public static int configuration_count = 0; /*номер конфигурации*/
        /// <summary>
        /// Scans column 0 in order and returns column 1 of the first match. It returns "" if
        /// nothing matches, and throws if the table is null.
        /// </summary>
        public string GetPropertyValue(string property_name)
        {
            string value = "";
            for (int i = 0; i < ConfProperties.GetLength(0); i++)
            {
                if (ConfProperties[i, 0].Equals(property_name))
                {
                    value = ConfProperties[i, 1];
                    break;
                }
            }
            return value;
        }

        #region Configuration
        private void WriteConfiguration()
        {
            // Rows are changed in place, so the caller's arrays carry the configuration name
            // afterwards.
            elements.ForEach(x =>
            { x[Array.IndexOf(XMLConstants.tags_attributes, "Конфигурация")] = this.Name; });
        }
        #endregion

        private string[,] ConfProperties;
        private string number_for_sp = "";
        public string[,] Properties { get { return ConfProperties; } }
        public Variant(string variant_name, List<string[]> collection, string[,] doc_prop) : base(variant_name, collection)
        {
            this.ConfProperties = doc_prop;
            WriteConfiguration();
            // Counter 0 gives "-00". Counter 10 gives "-010", length 4, and removing index 1
            // yields "-10".
            this.number_for_sp = "-0" + configuration_count++;
            if (number_for_sp.Length == 4)
            {
                number_for_sp = number_for_sp.Remove(1, 1);
            }
        }
    }
}
