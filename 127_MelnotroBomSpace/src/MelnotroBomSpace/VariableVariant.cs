/*
 * Builds the element list of one project variant on top of the default variant. The constructor
 * passes the variant's description to Spisok as Name and reads each component variation into a
 * row. Then, for every UID of the default variant, it picks the default row with UniqueID
 * "uid@Name" if one exists, or else the plain UID. Its Fitted flag is set from the variation rows
 * and a copy of it is added to elements. AddComponents appends further rows, such as note checkbox
 * rows and the board row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpacePCB = BOM_pcb.PcbBoardSpace;
using ConstantSpace;
using SpisokSpace;
using PCB = RT_PCB;

namespace MelnotroBomSpace
{
    using EDP = RT_Workspace;
    /// <summary>
    /// Вариативная составляющая варианта исполнения.
    /// </summary>
    class VariableVariant : Spisok
    {
        protected EDP.IProjectVariant ipv;
        /// <summary>
        /// Rows from this variant's component variations; only their Fitted and UniqueID columns
        /// are used below.
        /// </summary>
        List<string[]> components = new List<string[]>();
        string[,] properties;
        public string[,] Properties
        {
            get
            {
                return properties;
            }
        }

        /// <summary>
        /// В список компонентов добавить компоненты из варианта.
        /// </summary>
        private void get_variable_components()
        {
            components = new List<string[]>();
            EDP.IComponentVariation comp;
            for(int i = 0;i<ipv.DM_VariationCount();i++)
            {
                comp = ipv.DM_Variations(i);
                components.Add(new Component(comp).Values);
            }
        }

        /// <summary>
        /// Вариативная составляющая варианта исполнения.
        /// </summary>
        /// <param name="ipv">Компонент варианта исполнения.</param>
        /// <param name="default_variant">Неизменяемая составляющая варианта исполнения.</param>
        /// <param name="properties">Свойства варианта исполнения.</param>
        public VariableVariant
            (
            EDP.IProjectVariant ipv,
            DefaultVariant default_variant,
            string[,] properties
            ) :
            base(ipv.DM_Description(), null)
        {
            this.ipv = ipv;
            this.properties = properties;
            get_variable_components();
            get_all_components(default_variant);
        }

        /// <summary>
        /// Получить все компоненты из варианта.
        /// </summary>
        /// <param name="default_variant">Неизменяемый вариант исполнения.</param>
        private void get_all_components(DefaultVariant default_variant)
        {
            // elements comes from Spisok and is rebuilt here.
            elements = new List<string[]>();
            List<string[]> temp;
            foreach (string s in default_variant.UIDs)
            {
                // For UID "ABC" in variant "-00" the variant-specific row "ABC@-00" is preferred
                // over "ABC".
                string full_s = s + "@"+Name;
                temp = default_variant.elements.FindAll(item => item[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")].Equals(full_s));
                if (temp.Count == 0)
                {
                    temp = default_variant.elements.FindAll(item => item[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")].Equals(s));
                }

                // Not fitted when any not-fitted variation row's UniqueID contains the UID as a
                // substring; fitted otherwise. Every UID must match a default row, because temp[0]
                // needs at least one match.
                if(components.FindAll(item=> item[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")].Equals("0") && item[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")].IndexOf(s)!=-1).Count !=0 )
                {
                    // The flag is written into the default variant's own row before copying, so
                    // the shared row keeps the value set by the last variant processed.
                    temp[0][Array.IndexOf(XMLConstants.tags_attributes, "Fitted")] = "0";
                }
                else
                {
                    temp[0][Array.IndexOf(XMLConstants.tags_attributes, "Fitted")] = "1";
                }

                // The copy keeps this variant's Fitted value independent of later variants.
                elements.Add((string[])temp[0].Clone());
            }
        }

        /// <summary>
        /// Добавить список компонентов.
        /// </summary>
        /// <param name="elements">Взаимоисключающий компонент варианта исполнения.</param>
        public void AddComponents(List<string[]> elements)
        {
            // Appends the given row references without copying them.
            this.elements.AddRange(elements);
        }
    }
}
