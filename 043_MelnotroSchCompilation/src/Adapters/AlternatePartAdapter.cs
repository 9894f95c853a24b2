/*
 * Adapts an alternate part for the data model by reusing PartAdapter without pins and reading its
 * identifiers from the part info cast to AlternatePartInfo.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;
using System;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class AlternatePartAdapter : PartAdapter
    {
        public new AlternatePartInfo PartInfo => base.PartInfo as AlternatePartInfo;

        public AlternatePartAdapter(Layer3Id id, AlternatePartInfo partInfo, Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider)
            : base(id, partInfo, ownerDocumentProvider, pins: null)
        {
        }

        /// <summary>
        /// The handle repeats the part's unique id on both sides of a backslash, so id P gives P\P.
        /// </summary>
        public override string DM_SchHandle() => $"{this.PartInfo.UniqueId}\\{this.PartInfo.UniqueId}";

        public override string DM_VariationUniqueID() => PartInfo.Variation.UniqueId;
    }
}
