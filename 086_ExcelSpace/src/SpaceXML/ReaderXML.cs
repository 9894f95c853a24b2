using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using SpisokSpace;
using ConstantSpace;

namespace SpaceXML
{
    /// <summary>
    /// Reads the report XML (xml/transactions/transaction/document/configuration, as written by
    /// FileWriterSpace.XMLWriter) back into variants: one per configuration, its attributes as the
    /// properties and each referenced document as a row of XMLConstants.tags_attributes. Rows of the
    /// "... ЭМ" sections (installed at electrical assembly) go to VariantsEM under the plain
    /// section name, the others to Variants.
    /// </summary>
    public class ReaderXML
    {
        private XmlDocument xDoc;
        private Variant[] variants;
        private Variant[] variants_em;

        public Variant[] Variants { get { return variants; } }
        public Variant[] VariantsEM { get { return variants_em; } }

        public ReaderXML(string xml_path)
        {
            xDoc = new XmlDocument();
            xDoc.Load(xml_path);
            Read();
        }

        public ReaderXML(XmlDocument xDoc)
        {
            this.xDoc = xDoc;
            Read();
        }

        private void Read()
        {
            XmlNodeList configurations = xDoc.SelectNodes("/xml/transactions/transaction/document/configuration");
            variants = new Variant[configurations.Count];
            variants_em = new Variant[configurations.Count];
            int section = Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп");
            for (int i = 0; i < configurations.Count; i++)
            {
                XmlElement configuration = (XmlElement)configurations[i];
                XmlNodeList attributes = configuration.SelectNodes("attribute");
                string[,] properties = new string[attributes.Count, 2];
                for (int j = 0; j < attributes.Count; j++)
                {
                    properties[j, 0] = ((XmlElement)attributes[j]).GetAttribute("name");
                    properties[j, 1] = ((XmlElement)attributes[j]).GetAttribute("value");
                }

                List<string[]> elements = new List<string[]>();
                List<string[]> elements_em = new List<string[]>();
                foreach (XmlElement document in configuration.SelectNodes("references/document"))
                {
                    string[] row = Enumerable.Repeat("", XMLConstants.tags_attributes.Length).ToArray();
                    row[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")] = document.GetAttribute("AD_ID");
                    foreach (XmlElement attribute in document.SelectNodes("configuration/attribute"))
                    {
                        int index = Array.IndexOf(XMLConstants.tags_attributes, attribute.GetAttribute("name"));
                        if (index != -1) { row[index] = attribute.GetAttribute("value"); }
                    }
                    if (row[section].EndsWith(" ЭМ"))
                    {
                        row[section] = row[section].Substring(0, row[section].Length - " ЭМ".Length);
                        elements_em.Add(row);
                    }
                    else { elements.Add(row); }
                }
                string name = configuration.GetAttribute("name");
                variants[i] = new Variant(name, elements, properties);
                variants_em[i] = new Variant(name, elements_em, properties);
            }
        }
    }
}
