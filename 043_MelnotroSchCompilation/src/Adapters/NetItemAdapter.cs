/*
 * Exposes a schematic net item, described by a BaseObjectInfo at a hierarchy path, through the
 * INetItem and IDMObject query interfaces. The text id is built on demand by an injected id
 * provider and kept in TextId. The owner document is looked up again on every access through
 * another injected provider, keyed by the item's schematic id and hierarchy path. Owner nets are
 * attached later through SetOwnerNet, which puts each one in a logical or a physical slot.
 * Net-number, sheet-index and signal-type queries read the logical net, while bus and rule-scope
 * queries pass through to the physical net and fall back to fixed defaults without one.
 */
using System;
using Melnotro.Sch.Base.CrossSelection;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Adapters.Extension;
using Melnotro.Sch.Compilation.Adapters.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sheets.Utils.Object;
using RT_Workspace;
using Rt_Util;
using Component = Melnotro.Sch.Core.Design.Component;
using PinBase = Melnotro.Sch.Core.Design.PinBase;

namespace Melnotro.Sch.Compilation.Adapters
{
  public abstract class NetItemAdapter : BaseAdapter, INetItem, IDMObject, INetItemExt
  {
    /// <summary>
    /// Builds the item's text id from Info; DM_Id calls it only while TextId is null.
    /// </summary>
    protected readonly Func<BaseObjectInfo, string> IdProvider;

    /// <summary>
    /// Called on every OwnerDocument read; its result is never stored.
    /// </summary>
    private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider;
    /// <summary>
    /// Stays null until DM_IsInferredObject first computes it, and is then reused.
    /// </summary>
    private bool? isInferred;

    /// <summary>
    /// Holds the id returned by DM_Id; assigning it overrides the provider, and setting it back to
    /// null makes the next DM_Id call ask the provider again.
    /// </summary>
    public string TextId { get; set; }
    public HierarchyPath HierarchyPath { get; }
    public BaseObjectInfo Info { get; }
    /// <summary>
    /// Assigned only through SetOwnerNet and null until then, so every reader checks for null.
    /// </summary>
    protected NetAdapter OwnerNetLogical { get; private set; }
    protected NetAdapter OwnerNetPhysical { get; private set; }

    /// <summary>
    /// Uses the schematic id taken from Info.Value together with HierarchyPath, so each read
    /// reflects whatever the provider returns at that moment.
    /// </summary>
    protected DocumentAdapter OwnerDocument => ownerDocumentProvider(Info.Value.GetSchematicId(), HierarchyPath);

    protected NetItemAdapter(Layer3Id id, HierarchyPath hierarchyPath, BaseObjectInfo info,
      Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider, Func<BaseObjectInfo, string> idProvider)
      : base(id)
    {
      HierarchyPath = hierarchyPath;
      Info = info;
      IdProvider = idProvider;
      this.ownerDocumentProvider = ownerDocumentProvider;
    }

    /// <summary>
    /// Copies every field under a new id, including attached owner nets, the cached text id and the
    /// cached inferred flag, so the copy answers queries the same way without recomputing them.
    /// </summary>
    protected NetItemAdapter(Layer3Id id, NetItemAdapter netItem)
      : base(id, netItem)
    {
      TextId = netItem.TextId;
      HierarchyPath = netItem.HierarchyPath;
      Info = netItem.Info;
      IdProvider = netItem.IdProvider;
      OwnerNetLogical = netItem.OwnerNetLogical;
      OwnerNetPhysical = netItem.OwnerNetPhysical;
      ownerDocumentProvider = netItem.ownerDocumentProvider;
      this.isInferred = netItem.isInferred;
    }

    /// <summary>
    /// Compares the base order first, then DM_Id, then owner documents, then locations, and finally
    /// schematic handles; the first nonzero result decides, and 0 means the items are equal on all
    /// five keys.
    /// </summary>
    public static int Compare(NetItemAdapter netItem1, NetItemAdapter netItem2)
    {
      var num = BaseAdapter.Compare(netItem1, netItem2);
      if (num != 0)
        return num;
      num = AlphaNumericComparatorFast.Instance.Compare(netItem1.DM_Id(), netItem2.DM_Id());
      if (num != 0)
        return num;
      num = CompareOwnerDocuments(netItem1, netItem2);
      if (num != 0)
        return num;
      num = CompareLocations(netItem1, netItem2);
      return num != 0 ? num : AlphaNumericComparatorFast.Instance.Compare(netItem1.DM_SchHandle(), netItem2.DM_SchHandle());
    }

    protected Func<Layer2Id, HierarchyPath, DocumentAdapter> GetOwnerDocumentProvider()
    {
      return ownerDocumentProvider;
    }

    /// <summary>
    /// A net whose owner document is a DocumentAdapter is stored as the logical net, and any other
    /// net as the physical one. A later call replaces the earlier net of the same kind, and
    /// ownerNet must not be null because its document is read at once.
    /// </summary>
    public void SetOwnerNet(NetAdapter ownerNet)
    {
      if (ownerNet.DM_OwnerDocument() is DocumentAdapter)
        OwnerNetLogical = ownerNet;
      else
        OwnerNetPhysical = ownerNet;
    }

    /// <summary>
    /// Text after the first colon of the id wins, trimmed: an id of "CLK : Clock" gives "Clock",
    /// and a trailing colon gives an empty string with no fallback. Without a colon, a non-empty
    /// signal type of the logical net is used; otherwise the result is empty.
    /// </summary>
    public string GetSignalType()
    {
      var str = DM_Id() ?? string.Empty;
      var num = str.IndexOf(':');
      if (num != -1)
        return str.Substring(num + 1).Trim();
      return OwnerNetLogical != null && OwnerNetLogical.SignalType.Length != 0
        ? OwnerNetLogical.SignalType
        : string.Empty;
    }

    /// <summary>
    /// Computes the flag once and caches it: only an Info that is an ObjectInfo can be inferred, as
    /// decided by UDMUtils.IsInferredObject, and any other Info yields false.
    /// </summary>
    public override bool DM_IsInferredObject()
    {
      if (!isInferred.HasValue)
      {
        NetItemAdapter netItemAdapter = this;
        var info = Info as ObjectInfo;
        var signalInfo = info;
        int num;
        if (info != null)
        {
          num = UDMUtils.IsInferredObject(signalInfo) ? 1 : 0;
        }
        else
          num = 0;
        netItemAdapter.isInferred = num != 0;
      }

      return isInferred.Value;
    }

    public override string DM_LongDescriptorString()
    {
      return ObjectsDescriptorsUtils.GetNetItemDescriptor(DM_Id(), DM_IsInferredObject(), DM_ObjectKindString());
    }

    public override string DM_ShortDescriptorString()
    {
      return DM_Id();
    }

    public override string DM_PrimaryCrossProbeString()
    {
      return DM_Id();
    }

    public override IDocument DM_OwnerDocument()
    {
      return OwnerDocument;
    }

    public override int DM_NetIndex_Flat()
    {
      return 0;
    }

    /// <summary>
    /// Reads the index from the logical net; with no logical net attached it is 0.
    /// </summary>
    public override int DM_NetIndex_Sheet()
    {
      var netAdapter = OwnerNetLogical;
      return netAdapter?.DM_NetIndex_Sheet() ?? 0;
    }

    /// <summary>
    /// A physical net's rule scope takes precedence over the base rule scope.
    /// </summary>
    public override string GetRuleScope()
    {
      if (OwnerNetPhysical != null)
        return OwnerNetPhysical.GetRuleScope();
      return base.GetRuleScope();
    }

    public INet DM_OwnerNetLogical()
    {
      return OwnerNetLogical;
    }

    public virtual INet DM_OwnerNetPhysical()
    {
      return OwnerNetPhysical;
    }

    public virtual string DM_ParentID()
    {
      // Depends on the document provider returning a document for this item's schematic id and
      // path.
      return OwnerDocument.Schematic.GetFileName();
    }

    public virtual TPinElectrical DM_Electric()
    {
      return TPinElectrical.eElectricPassive;
    }

    /// <summary>
    /// Returns the cached TextId or asks IdProvider and stores its answer; a null answer is not
    /// cached, so the provider is asked again on the next call.
    /// </summary>
    public virtual string DM_Id()
    {
      return TextId ?? (TextId = IdProvider(Info));
    }

    public virtual string DM_NetName()
    {
      return Info.LocalSignal.FullNameInfo.Name;
    }

    /// <summary>
    /// A global signal of Wire type has no flattened name and gives null.
    /// </summary>
    public virtual string DM_FlattenedNetName()
    {
      if (Info.GlobalSignal.GetSignalType() == SignalType.Wire)
        return null;
      return Info.GlobalSignal.FullNameInfo.FullName;
    }

    public virtual string DM_PrintableNetName(out bool shouldBeUsed)
    {
      shouldBeUsed = false;
      return string.Empty;
    }

    /// <summary>
    /// Gives "?" until a logical net is attached.
    /// </summary>
    public string DM_NetNumber()
    {
      if (OwnerNetLogical != null)
        return OwnerNetLogical.Index.ToString();
      return '?'.ToString();
    }

    public virtual TPinElectrical DM_Electrical()
    {
      return TPinElectrical.eElectricPassive;
    }

    public virtual string DM_ElectricalString()
    {
      return Consts.cElectricalStrings[TPinElectrical.eElectricPassive];
    }

    public string DM_SignalType()
    {
      return UDMUtils.GetValueToReturn(GetSignalType());
    }

    /// <summary>
    /// Every bus query mirrors the physical net; without one, the defaults describe a single
    /// non-bus item: null ranges, -1 for range values and index, eNoBus, width 1 and false flags.
    /// </summary>
    public string DM_BusRange1()
    {
      var ownerNetPhysical = OwnerNetPhysical;
      if (ownerNetPhysical == null)
        return null;
      return ownerNetPhysical.DM_BusRange1();
    }

    public string DM_BusRange2()
    {
      var ownerNetPhysical = OwnerNetPhysical;
      if (ownerNetPhysical == null)
        return null;
      return ownerNetPhysical.DM_BusRange2();
    }

    public int DM_BusRangeValue1()
    {
      return OwnerNetPhysical?.DM_BusRangeValue1() ?? -1;
    }

    public int DM_BusRangeValue2()
    {
      return OwnerNetPhysical?.DM_BusRangeValue2() ?? -1;
    }

    public TBusKind DM_BusKind()
    {
      return OwnerNetPhysical?.DM_BusKind() ?? TBusKind.eNoBus;
    }

    public int DM_BusIndex()
    {
      return OwnerNetPhysical?.DM_BusIndex() ?? -1;
    }

    public int DM_BusWidth()
    {
      return OwnerNetPhysical?.DM_BusWidth() ?? 1;
    }

    public virtual string DM_BusPrefix()
    {
      return null;
    }

    public bool DM_IsAutoGenerated()
    {
      return false;
    }

    public bool DM_IsBusMember()
    {
      return OwnerNetPhysical?.DM_IsBusMember() ?? false;
    }

    public bool DM_IsBusElement()
    {
      return OwnerNetPhysical?.DM_IsBusElement() ?? false;
    }

    public bool DM_IsBusSection()
    {
      return OwnerNetPhysical?.DM_IsBusSection() ?? false;
    }

    public bool DM_RangeDefinedByValue()
    {
      return OwnerNetPhysical?.DM_RangeDefinedByValue() ?? false;
    }

    public virtual IPart DM_Part()
    {
      return null;
    }

    public virtual int DM_PartID()
    {
      return 0;
    }

    public virtual byte DM_DisplayMode()
    {
      return 0;
    }

    public virtual string DM_PinName()
    {
      return null;
    }

    public virtual string DM_PinNumber()
    {
      return null;
    }

    public virtual string DM_FullPinName()
    {
      return null;
    }

    public virtual bool DM_IsHidden()
    {
      return false;
    }

    public virtual string DM_LogicalPartDesignator()
    {
      return null;
    }

    public virtual string DM_FullLogicalPartDesignator()
    {
      return null;
    }

    public virtual string DM_PhysicalPartDesignator()
    {
      return null;
    }

    public virtual string DM_FullPhysicalPartDesignator()
    {
      return null;
    }

    public virtual string DM_PartUniqueId()
    {
      return null;
    }

    public virtual string DM_ComponentUniqueId()
    {
      return null;
    }

    public virtual string DM_PartType()
    {
      return null;
    }

    public virtual string DM_Footprint()
    {
      return null;
    }

    public virtual string DM_PinNameNoPartId()
    {
      return null;
    }

    /// <summary>
    /// With this class's null part unique id, an id of "N1" gives "-N1" unless a derived adapter
    /// overrides DM_PartUniqueId.
    /// </summary>
    public string DM_FullUniqueId()
    {
      return DM_PartUniqueId() + "-" + DM_Id();
    }

    public virtual string DM_PartSwapId()
    {
      return null;
    }

    public virtual string DM_PinSwapId()
    {
      return null;
    }

    public virtual ISheetSymbol DM_SheetSymbol()
    {
      return null;
    }

    public virtual string DM_ParentSheetSymbolSheetName()
    {
      return null;
    }

    public virtual string DM_ParentSheetSymbolName()
    {
      return null;
    }

    public virtual INetItem DM_LinkObject()
    {
      return null;
    }

    public virtual bool DM_IsInferredFromHarness()
    {
      return false;
    }

    public virtual string DM_PairSwapId()
    {
      return null;
    }

    public virtual string DM_PartPinSwapId()
    {
      return null;
    }

    public virtual int DM_OwnerPartID()
    {
      return -1;
    }

    public virtual string DM_PortName()
    {
      return null;
    }

    public virtual string DM_NetLabelText()
    {
      return null;
    }

    public virtual string DM_SheetName()
    {
      return null;
    }

    public string DM_PowerText()
    {
      return null;
    }

    public virtual string DM_CrossSheetText()
    {
      return null;
    }

    public virtual int DM_PinPackageLength()
    {
      return 0;
    }

    /// <summary>
    /// Null when there is no source object.
    /// </summary>
    public string DM_UniqueIdName()
    {
      return GetSourceObject()?.GetUniqueId();
    }

    public virtual double DM_PinPropagationDelay()
    {
      return 0.0;
    }

    public virtual bool DM_MatchesPadName(string padName)
    {
      return false;
    }
  }
}
