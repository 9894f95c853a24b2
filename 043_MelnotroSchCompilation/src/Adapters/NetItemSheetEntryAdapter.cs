/*
 * Adapts a sheet entry, with its SheetEntryInfo and a fixed electrical direction, to the net item
 * interfaces. After construction, the owning sheet symbol, the linked port (or the port id and
 * schematic id used to find it) and a documents lookup are supplied through setters. Descriptor,
 * parent-name and link queries read these values, so they return null or partial text until the
 * values are set. The linked port is found on demand on the first successful DM_LinkObject call
 * and then reused.
 */
using System;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sheets.Utils.Object;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Util;
using PinBase = Melnotro.Sch.Core.Design.PinBase;

namespace Melnotro.Sch.Compilation.Adapters
{
  public class NetItemSheetEntryAdapter : NetItemAdapter, ISheetEntry, INetItem, IDMObject
  {
    /// <summary>
    /// The constructor accepts only a SheetEntryInfo, so this cast yields the same object whenever
    /// the base info is non-null.
    /// </summary>
    public new SheetEntryInfo Info => base.Info as SheetEntryInfo;
    public TPinElectrical InputOutputType { get; }
    public Melnotro.Sch.Core.Design.SheetEntry SheetEntry { get; }

    private SheetSymbolAdapter ownerSheetSymbol;
    private NetItemPortAdapter linkedPort;
    /// <summary>
    /// These two values locate the port to fetch when no port object was given directly; a port id
    /// of Layer2Id.Empty means there is no link to resolve.
    /// </summary>
    private Layer2Id linkedPortId;
    private Layer2Id linkedSchematicId;
    private Func<Layer2Id, DocumentLogicalAdapter> documentsProvider;

    public NetItemSheetEntryAdapter(Layer3Id id, HierarchyPath hierarchyPath, SheetEntryInfo info,
      Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider, Func<BaseObjectInfo, string> idProvider,
      TPinElectrical inputOutputType, Melnotro.Sch.Core.Design.SheetEntry sheetEntry)
      : base(id, hierarchyPath, info, ownerDocumentProvider, idProvider)
    {
      InputOutputType = inputOutputType;
      SheetEntry = sheetEntry;
    }

    internal override IDMObjectType ObjectType()
    {
      return IDMObjectType.eSheetEntry;
    }

    public void SetOwnerSheetSymbol(SheetSymbolAdapter ownerSheetSymbol)
    {
      this.ownerSheetSymbol = ownerSheetSymbol;
    }

    public void SetLinkedPort(NetItemPortAdapter linkedPort)
    {
      this.linkedPort = linkedPort;
    }

    public void SetLinkedPortId(Layer2Id linkedPortId)
    {
      this.linkedPortId = linkedPortId;
    }

    public void SetLinkedSchematicId(Layer2Id linkedSchematicId)
    {
      this.linkedSchematicId = linkedSchematicId;
    }

    public void SetDocumentsProvider(Func<Layer2Id, DocumentLogicalAdapter> documentsProvider)
    {
      this.documentsProvider = documentsProvider;
    }

    /// <summary>
    /// Combines the inferred flag, the parent sheet symbol's designator, the id and the direction
    /// string.
    /// </summary>
    public override string DM_LongDescriptorString()
      => ObjectsDescriptorsUtils.GetSheetEntryDescriptor(DM_IsInferredObject(), DM_ParentSheetSymbolName(),
        DM_Id(), DM_ElectricalString());

    /// <summary>
    /// A symbol designator of "U1" and an id of "CLK" give "U1-CLK"; without an owner symbol the
    /// null designator concatenates as empty, giving "-CLK".
    /// </summary>
    public override string DM_ShortDescriptorString()
    {
      return DM_ParentSheetSymbolName() + "-" + DM_Id();
    }

    public override string DM_PrimaryCrossProbeString()
    {
      return DM_ParentSheetSymbolSheetName() + "-" + DM_Id();
    }

    public override TWorkspaceObjectId DM_ObjectKind()
    {
      return TWorkspaceObjectId.eWObjKind_SheetEntry;
    }

    public override ISchDataObject GetSourceObject()
    {
      return SheetEntry.SchData;
    }

    /// <summary>
    /// Takes the file name from the owning sheet symbol's schematic rather than from the owner
    /// document as the base adapter does.
    /// </summary>
    public override string DM_ParentID()
    {
      return SheetEntry.OwnerObject.GetSymbolSchematicFileNameRaw();
    }

    /// <summary>
    /// Both electrical queries return the direction fixed at construction.
    /// </summary>
    public override TPinElectrical DM_Electric()
    {
      return InputOutputType;
    }

    public override TPinElectrical DM_Electrical()
    {
      return InputOutputType;
    }

    public override string DM_ElectricalString()
    {
      return RT_Workspace.Consts.cElectricalStrings[InputOutputType];
    }

    public override ISheetSymbol DM_SheetSymbol() => ownerSheetSymbol;

    public override string DM_ParentSheetSymbolSheetName()
      => ownerSheetSymbol?.DM_SheetSymbolFileName();

    public override string DM_ParentSheetSymbolName()
    {
      return ownerSheetSymbol?.DM_PhysicalDesignator();
    }

    /// <summary>
    /// When no port is held but a port id is, the documents provider is asked for the linked
    /// schematic and the port found there is stored. If the provider, the document or the port is
    /// missing, null is returned and the lookup is tried again on the next call.
    /// </summary>
    public override INetItem DM_LinkObject()
    {
      if (linkedPort == null && linkedPortId != Layer2Id.Empty)
      {
        var document = documentsProvider?.Invoke(linkedSchematicId);
        if (document != null)
          linkedPort = document.GetPort(linkedPortId);
      }
      return linkedPort;
    }

    public override bool DM_IsInferredFromHarness()
    {
      return UDMUtils.IsInferredFromHarness(Info);
    }

    /// <summary>
    /// Reads the designator through the sheet entry's PinBase view.
    /// </summary>
    public override string DM_SheetName()
    {
      return ((PinBase)SheetEntry).Designator;
    }
  }
}
