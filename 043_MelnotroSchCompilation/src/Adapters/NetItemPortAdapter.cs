/*
 * Wraps a schematic port as a net item whose electrical type is the input/output type given at
 * construction. The net name prefers the bus or wide prefix of the port's signal context. The
 * matching sheet entry is linked lazily: callers either set the entry directly, or set its id, its
 * schematic id and a documents provider, so that DM_LinkObject can look the entry up and cache it.
 */
using System;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;
using RT_SchDataModel;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class NetItemPortAdapter : NetItemAdapter, IPort
    {
        /// <summary>
        /// Set at construction; DM_NetName checks it before falling back to the base net name.
        /// </summary>
        private readonly SignalContext signalContext;

        public new PortInfo Info => base.Info as PortInfo;
        public TPinElectrical InputOutputType { get; }
        public Port Port { get; }

        #region Expensive adapters linkage

        /// <summary>
        /// Cache for DM_LinkObject; once non-null, the id, schematic id and provider fields are no
        /// longer consulted.
        /// </summary>
        private NetItemSheetEntryAdapter linkedSheetEntry;
        /// <summary>
        /// A value of Layer2Id.Empty means no lookup is attempted.
        /// </summary>
        private Layer2Id linkedSheetEntryId;
        private Layer2Id linkedSchematicId;
        private Func<Layer2Id, DocumentLogicalAdapter> documentsProvider;

        #endregion
        
        public NetItemPortAdapter(Layer3Id id, HierarchyPath hierarchyPath, PortInfo info,
            Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider, Func<BaseObjectInfo, string> idProvider,
            TPinElectrical inputOutputType, Port port, SignalContext signalContext)
            : base(id, hierarchyPath, info, ownerDocumentProvider, idProvider)
        {
            InputOutputType = inputOutputType;
            Port = port;
            this.signalContext = signalContext;
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.ePort;
        }
        
        /// <summary>
        /// Setting the entry directly skips the id-based lookup in DM_LinkObject.
        /// </summary>
        public void SetLinkedSheetEntry(NetItemSheetEntryAdapter linkedSheetEntry)
        {
            this.linkedSheetEntry = linkedSheetEntry;
        }
        
        public void SetLinkedSheetEntryId(Layer2Id linkedSheetEntryId)
        {
            this.linkedSheetEntryId = linkedSheetEntryId;
        }
        
        public void SetLinkedSchematicId(Layer2Id linkedSchematicId)
        {
            this.linkedSchematicId = linkedSchematicId;
        }

        public void SetDocumentsProvider(Func<Layer2Id, DocumentLogicalAdapter> documentsProvider)
        {
            this.documentsProvider = documentsProvider;
        }
        
        #region Implementation of IDMObject

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eWOPort;
        }

        #endregion
        
        #region NetItemSchematicAdapter implementation

        public override ISchDataObject GetSourceObject()
        {
            return Port.SchData;
        }

        #endregion

        #region ISch_* implementation

        public override TPinElectrical DM_Electric()
        {
            return InputOutputType;
        }

        public override string DM_NetName()
        {
            // A sub-signal context is tested before a wide one, so its bus signal prefix wins when
            // a context matches both checks.
            if (signalContext is SubSignalContext subSignalContext)
            {
                return subSignalContext.BusSignalPrefix;
            }

            if (signalContext is WideSignalContext wideSignalContext)
            {
                return wideSignalContext.Prefix;
            }

            return base.DM_NetName();
        }

        public override TPinElectrical DM_Electrical()
        {
            return InputOutputType;
        }

        public override string DM_ElectricalString()
        {
            return RT_Workspace.Consts.cElectricalStrings[InputOutputType];
        }

        public override string DM_BusPrefix()
        {
            var busSignals = Port.Signals.Value;
            // Returns the prefix only when the port's signals form a bus label, and null
            // otherwise.
            return busSignals.IsBusSignalsLabel() ? busSignals.BusPrefix : null;
        }

        public override INetItem DM_LinkObject()
        {
            // Looks the entry up only when nothing is cached and an id was set. If the provider is
            // missing or the schematic or entry is not found, the result is null and the lookup is
            // tried again on the next call.
            if (linkedSheetEntry == null && linkedSheetEntryId != Layer2Id.Empty)
            {
                var linkedSchematic = documentsProvider?.Invoke(linkedSchematicId);
                if (linkedSchematic != null)
                {
                    linkedSheetEntry = linkedSchematic.GetSheetEntry(linkedSheetEntryId);
                }
            }

            return linkedSheetEntry;
        }

        public override bool DM_IsInferredFromHarness()
        {
            return UDMUtils.IsInferredFromHarness(Info);
        }
        
        public override string DM_PortName()
        {
            return Port.GetName();
        }

        #endregion
    }
}
