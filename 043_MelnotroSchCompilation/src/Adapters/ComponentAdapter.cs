/*
 * Adapts a schematic component made of one or more sub-parts to the IComponent interface, with
 * most descriptor, cross-probe and document queries answered from the first sub-part. Construction
 * claims every sub-part that has no owner yet, so each sub-part can lead back to this component.
 * Implementations from all sub-parts are merged into one sorted list. Designator updates are
 * applied to the component and then copied to each sub-part, so they stay in step. Cross-probe and
 * configuration calls go through the compiler's object helper and do nothing when no compiler
 * instance or helper is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Common.Design;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Primitives;
using Melnotro.Sch.DataModel.Designs;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using DMObjectInteraction.Interfaces;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ComponentAdapter : PartAdapter, IComponent
    {
        /// <summary>
        /// Gives the top schematic name for a part; DM_PhysicalPath uses it as the first segment of
        /// the path.
        /// </summary>
        private readonly Func<IPartInfo, string> topSchematicNameProvider;
        private readonly DocumentBaseAdapter ownerDocument;

        /// <summary>
        /// Holds at least one entry, which the constructor checks, so the SubParts[0] and
        /// SubParts[Count - 1] lookups below always have an element.
        /// </summary>
        public IReadOnlyList<PartAdapter> SubParts { get; }

        public ComponentAdapter(Layer3Id id, IPartInfo partInfo,
            Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider,
            List<NetItemPinAdapter> pins,
            List<PartAdapter> subParts,
            Func<IPartInfo, string> topSchematicNameProvider,
            DocumentBaseAdapter ownerDocument) : base(id, partInfo, ownerDocumentProvider, pins)
        {
            if (subParts.Count == 0)
                throw new ArgumentException("ComponentAdapter can't be created without at least one sub-PartAdapter.");

            SubParts = subParts;
            // Sub-parts that already report an owner keep it. Because a ComponentAdapter's
            // HasOwnerComponent always returns true, a nested component is never re-parented here.
            foreach (var subPart in subParts.Where(subPart => !subPart.HasOwnerComponent()))
                subPart.SetOwnerComponent(this);

            this.topSchematicNameProvider = topSchematicNameProvider;
            this.ownerDocument = ownerDocument;
        }

        /// <summary>
        /// Used to build a copy under a new id. The copy shares the same sub-part list, name
        /// provider and owner document as the source component, so sub-parts keep pointing at the
        /// component that first claimed them.
        /// </summary>
        protected ComponentAdapter(Layer3Id id, ComponentAdapter component) : base(id, component)
        {
            SubParts = component.SubParts;
            topSchematicNameProvider = component.topSchematicNameProvider;
            ownerDocument = component.ownerDocument;
        }

        /// <summary>
        /// Reads each sub-part's implementations through its DM_ImplementationCount and
        /// DM_Implementations pair and gathers them into one list. The list is then ordered with
        /// ImplementationBaseAdapter.Compare, so the result follows that comparison and not the
        /// order of the sub-parts.
        /// </summary>
        protected override IReadOnlyList<ImplementationBaseAdapter> CollectImplementations()
        {
            var implementations = new List<ImplementationBaseAdapter>();
            foreach (var part in SubParts)
            {
                foreach (var impl in UDMUtils.GetObjectAdapters<ImplementationBaseAdapter>(
                    part.DM_ImplementationCount(), part.DM_Implementations))
                    implementations.Add(impl);
            }

            implementations.Sort(ImplementationBaseAdapter.Compare);
            return implementations;
        }

        /// <summary>
        /// A component is its own owner, which matches HasOwnerComponent always returning true.
        /// </summary>
        public override ComponentAdapter GetOwnerComponent()
        {
            return this;
        }

        public override void SetOwnerComponent(ComponentAdapter ownerComponentToSet)
        {
            // ComponentAdapter can't have an owner-component, prevent this
        }

        public override bool HasOwnerComponent() => true;

        #region DesignItem

        public override IntPtr DM_ObjectAdress()
        {
            // For an alternate (variant) part, the address comes from the original owner part's id
            // hash, offset by the variant index. For example, a hash of 1000 and variant index 2
            // give 1000 - 2 - 1 = 997, so each variant gets a value below the hash.
            if (SubParts[0].PartInfo is AlternatePartInfo alternatePart)
            {
                var varPart = alternatePart;
                return new IntPtr(varPart.OriginalPartInfo.GetOwnerPart().Id.GetHashCode() 
                    - varPart.ProjectVariantIndex - 1);
            }

            return base.DM_ObjectAdress();
        }

        public override string DM_LongDescriptorString()
        {
            return ObjectsDescriptorsUtils.GetComponentDescriptor(DM_PartType(),
                DM_PhysicalDesignator(), DM_FullPhysicalDesignator(),
                DM_LogicalDesignator(), DM_FullLogicalDesignator());
        }

        public override string DM_ShortDescriptorString()
        {
            return DM_PhysicalDesignator();
        }

        public override string DM_ObjectKindStringForCrossProbe()
        {
            return Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(TWorkspaceObjectId.ePart);
        }

        public override string DM_PrimaryCrossProbeString() => SubParts[0].DM_PhysicalDesignator();

        public override string DM_SecondaryCrossProbeString() => SubParts[0].DM_SecondaryCrossProbeString();

        public override IDocument DM_OwnerDocument() => ownerDocument;

        public override string DM_OwnerDocumentName() => SubParts[0].DM_OwnerDocumentName();
            
        public override string DM_OwnerDocumentFullPath() => SubParts[0].DM_OwnerDocumentFullPath();

        public override string DM_SchHandle() => SubParts[0].DM_SchHandle();
        #endregion

        public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eSchComponent;

        public override int DM_PartID() => 1;

        public override int DM_NewPartId() => 1;

        /// <summary>
        /// Unlike the other delegating members, which use the first sub-part, this one takes the
        /// last sub-part.
        /// </summary>
        public override string DM_VariationUniqueID() => SubParts[SubParts.Count - 1].DM_VariationUniqueID();

        public IPart DM_SubParts(int argIndex)
        {
            return SubParts[argIndex];
        }

        /// <summary>
        /// Returns no physical components, which matches DM_PhysicalComponentCount returning 0.
        /// </summary>
        public IComponent DM_PhysicalComponents(int argIndex)
        {
            return null;
        }

        public int DM_SubPartCount()
        {
            return SubParts.Count;
        }

        public int DM_PhysicalComponentCount()
        {
            return 0;
        }

        /// <summary>
        /// Returns null when the owner is a logical document. Otherwise the top schematic name is
        /// joined with the part's hierarchy designators using backslashes: top "Top" with
        /// designators U1 and U2 gives "Top\U1\U2", and an empty hierarchy gives just "Top".
        /// </summary>
        public string DM_PhysicalPath()
        {
            if (ownerDocument is DocumentLogicalAdapter)
                return null;
            
            var topSchematic = topSchematicNameProvider(PartInfo);
            var hierarchyPath = PartInfo.HierarchyPath;
            var path = new[] { topSchematic }.Concat(hierarchyPath.GetDesignatorsPath());
            return string.Join("\\", path);
        }

        public string DM_UniqueId_IComponent() => DM_UniqueId();

        public string DM_UniqueIdName_IComponent() => DM_UniqueIdName();

        public string DM_UniqueIdPath_IComponent() => DM_UniqueIdPath();
            
        public string DM_NexusDeviceId() => SubParts[0].DM_DesignItemID();

        /// <summary>
        /// Sets the designator-record flag, the lock state and the calculated designator on the
        /// component first, then gives each sub-part the same three values.
        /// </summary>
        public void DM_IncrementallyUpdatePhysicalDesignators(
            bool argNewHasDesignatorRecord, 
            bool argNewDesignatorLocked, 
            string argNewPhysicalDesignator)
        {
            GetAnnotationOptions().HasDesignatorRecord = argNewHasDesignatorRecord;
            SetDesignatorLocked(argNewDesignatorLocked);
            SetCalculatedDesignator(argNewPhysicalDesignator);
            foreach (PartAdapter subPart in SubParts)
            {
                subPart.GetAnnotationOptions().HasDesignatorRecord = argNewHasDesignatorRecord;
                subPart.SetDesignatorLocked(argNewDesignatorLocked);
                subPart.SetCalculatedDesignator(argNewPhysicalDesignator);
            }
        }

        public void DM_DoCrossProbe()
        {
            (SchCompilator.Instance?.GetIDMObjectHelper() as IDMObjectHelper)?.DMObject_DoCrossProbe(this);
        }

        public override void DM_AddConfigurationParameters()
        {
            (SchCompilator.Instance?.GetIDMObjectHelper() as IDMObjectHelper)?.Component_AddConfigurationParameters(this);
        }

        public override int DM_ChannelOffset()
        {
            return SubParts[0].DM_ChannelOffset();
        }
    }
}
