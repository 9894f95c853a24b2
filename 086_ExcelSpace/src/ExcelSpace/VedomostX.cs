/*
 * Builds an Excel statement from a set of variants. The constructor first takes the property table
 * from the first section and gathers the section names. It then merges the matching sections' rows
 * into one deduplicated default variant, keeping only standard and other items, and wraps that
 * variant in an SP. Finally it creates a group or single report from it, so the three calls must
 * stay in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SpisokSpace;
using ConstantSpace;
using Comparers;
using NPOI.XSSF.UserModel;
using ResourceTemplate;
namespace ExcelSpace
{
    class VedomostX : Spisok
    {
        Variant general_variant;
        string[] variants_names;
        string[,] properties;
        SP specicication;
        string path;
        #region InitializeVariables
        ExcelVedomost vedomost;
        #endregion
        /// <summary>
        /// Valid once the constructor has run make_report, which assigns vedomost.
        /// </summary>
        public string FilePath { get { return vedomost.FilePath; } }
        void make_report()
        {
            // Zero or one name chooses the single-variant report; two or more choose the group
            // report.
            if (variants_names.Length > 1)
            {

                vedomost = new ExcelVedomostGroup(specicication, razdels, variants_names, path);
            }
            else
            {
                vedomost = new ExcelVedomostOne(specicication, razdels, variants_names, path);
            }
        }
        void make_general_variant()
        {
            
            elements = new List<string[]>();
            for (int t = 0; t < razdels.Count; t++)
            {
                if (Array.IndexOf(variants_names, razdels[t].Name) != -1)
                {
                    elements.AddRange(razdels[t].elements);
                }
            }
            // Positions of the three attributes that Component_Repeat uses as the duplicate key
            // for Distinct.
            int[] unique_attributes = new int[3] { Array.IndexOf(XMLConstants.tags_attributes, "Part Number"),
                                                                        Array.IndexOf(XMLConstants.tags_attributes, "Наименование"),
                                                                         Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator") };
            elements = elements.Distinct(new Component_Repeat(unique_attributes)).ToList();
            // Keeps a row when its section attribute contains either substring; the
            // non-short-circuit | evaluates both tests.
            elements = elements.FindAll(x => (x[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")].IndexOf("Стандартные изделия") != -1) |
                                                                (x[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")].IndexOf("Прочие изделия") != -1)); // выделение раздело 5 и 6  (стандарт и прочие)
            general_variant = new Variant("Конфигурация по умолчанию",elements, properties);
           
            specicication = new SP(new Variant[1] { general_variant});

        }
        void Select(List<Spisok> variants)
        {
            string[] x = new string[variants.Count];
            for (int i = 0; i < variants.Count; i++)
            {
                x[i] = variants[i].Name;
            }
            variants_names = x;
      
        }
        public VedomostX(Spisok[] variants, string path) : base(variants)
        {
            this.path = path;
            // The cast requires the first section to be a Variant.
            properties = ((Variant)razdels[0]).Properties;
            // The names come from razdels itself, so each section passes the IndexOf check in
            // make_general_variant.
            Select(razdels);
            make_general_variant();
            make_report();
        }
    }

 
   
}
