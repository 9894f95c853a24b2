/*
 * Holds the map definers of one implementation and turns pin mappings into text. AddMapDefiner
 * keeps only the first definer for each designator interface, comparing names without regard to
 * case. On load, UpdateOwner installs this map in its owning implementation through SetMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RT_SchDataModel;

using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataImplementationMap : SchDataContainer, ISchDataImplementationMap
    {
        public SchDataImplementationMap(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            this.SetIndexInSheetForSave(0);
        }

        public void AddMapDefiner(ISchDataMapDefiner argMapDefiner)
        {
            // For example, once a definer for "A1" is present, a later one for "a1" is dropped.
            if (this.FindMapDefiner(argMapDefiner.GetDesignatorInterface()) == null)
            {
                this.AddEx(argMapDefiner);
            }
        }

        public override void UpdateOwner(ISchDataObjectList argList)
        {
            (this.GetOwnerFromList(argList) as ISchDataImplementation)?.SetMap(this);
        }

        private ISchDataMapDefiner FindMapDefiner(string designatorInterface)
        {
            // The search looks at direct children only and returns the first match in iteration
            // order, or null.
            Melnotro.Sch.DataModel.Iterator.SchDataIterator iterator = new Melnotro.Sch.DataModel.Iterator.SchDataIterator(this);
            iterator.SetDepth(RT_SchDataModel.TLookupDepth.eSelf);
            iterator.AddObjectIdFilter(SchDataConsts.MapDefinerObjectSet);
            foreach (ISchDataObject item in iterator)
            {
                ISchDataMapDefiner definer;
                if (((definer = item as ISchDataMapDefiner) != null) && string.Equals(definer.GetDesignatorInterface(), designatorInterface, StringComparison.OrdinalIgnoreCase))
                {
                    return definer;
                }
            }
            return null;
        }

        /// <summary>
        /// Each pin becomes "(pin:designators)", joined with commas. For pins "1" and "2", where
        /// only "1" has a definer, the result is "(1:" plus that definer's exported list, then
        /// "),(2:2)". An empty pin sequence gives an empty string.
        /// </summary>
        public string MapAsString(IEnumerable<string> pins) =>
            string.Join(",", from pin in pins select "(" + pin + ":" + this.GetImplementationDesignatorsAsString(pin) + ")");

        /// <summary>
        /// When no definer matches, the interface name itself is returned.
        /// </summary>
        public string GetImplementationDesignatorsAsString(string designatorInterface) =>
            this.FindMapDefiner(designatorInterface)?.GetImplementationDesignatorList().ExportToString() ?? designatorInterface;
    }
}
