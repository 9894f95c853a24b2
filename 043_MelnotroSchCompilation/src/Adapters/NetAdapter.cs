/*
 * Exposes one compiled signal as a net through the INet interfaces. Pin, port, label, line and
 * directive queries are answered from the item collections it inherits from NetBaseAdapter. The
 * parameter list is built lazily from the net's directive objects on first access, so directives
 * must be attached before anything reads parameters. AddItem folds each incoming item's signal
 * type into SignalType as items arrive. Bus and harness members return fixed non-bus answers and
 * are virtual, so subclasses can override them.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Adapters.Extension;
using Rt_Schematic;
using Rt_Util;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    using Model = Melnotro.Sch.SignalCreator.Model;

    public class NetAdapter : NetBaseAdapter, INet, INetExt
    {
        #region Properties

        /// <summary>
        /// Serves as the auto-number, the flat index and the number string, and, minus one, as the
        /// sheet index.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// When non-empty, this replaces the signal's full name in DM_FullNetName and in every
        /// name-based lookup built on it.
        /// </summary>
        public string OverrideNetName { get; set; }
        /// <summary>
        /// Starts empty and is only lowered by AddItem, so it ends as the smallest non-empty item
        /// type seen.
        /// </summary>
        public string SignalType { get; private set; } = string.Empty;

        /// <summary>
        /// Maps a line's connection to a sub-net index; DM_NetIndex_SubNet asks it for the first
        /// line only.
        /// </summary>
        private readonly System.Func<Connection, int> netsIndicesProvider;

        #endregion

        #region Nested members

        /// <summary>
        /// Built once, on the first read of Value; the ParameterAdapters it creates hold the net
        /// whose CollectParameters ran as their owner.
        /// </summary>
        private readonly System.Lazy<IReadOnlyList<ParameterAdapter>> parameters;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the index provider and defers parameter collection, because the directive
        /// objects are not read until the first parameter query.
        /// </summary>
        public NetAdapter(Model.Layer3Id id, Model.SignalInfo signal,
            ProjectAdapter project, System.Func<Model.SignalInfo, DocumentBaseAdapter> ownerDocumentProvider,
            System.Func<Connection, int> netsIndicesProvider)
            : base(id, signal, project, ownerDocumentProvider)
        {
            this.netsIndicesProvider = netsIndicesProvider;

            //Parameters
            parameters = new System.Lazy<IReadOnlyList<ParameterAdapter>>(this.CollectParameters);
        }
        /// <summary>
        /// The copy shares the source's Lazy instance, so both nets see one list, computed at most
        /// once, whose parameters are owned by the source net.
        /// </summary>
        protected NetAdapter(Model.Layer3Id id, NetAdapter net) : base(id, net)
        {
            Index = net.Index;
            OverrideNetName = net.OverrideNetName;
            SignalType = net.SignalType;

            netsIndicesProvider = net.netsIndicesProvider;

            //Parameters
            parameters = net.parameters;
        }

        #endregion

        #region BaseAdapter

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eNet;
        }

        #endregion

        #region Static Methods

        public static int Compare(NetAdapter net1, NetAdapter net2)
        {
            return Compare(net1, net2, false);
        }

        public static int CompareWithNamesInDescendingOrder(NetAdapter net1, NetAdapter net2)
        {
            return Compare(net1, net2, true);
        }

        /// <summary>
        /// Orders by base order, then full name (ascending, or reversed when namesInDescendingOrder
        /// is true), then pin count, then the base net order; each key is consulted only on a tie
        /// of the previous ones.
        /// </summary>
        private static int Compare(NetAdapter net1, NetAdapter net2, bool namesInDescendingOrder)
        {
            var res = BaseAdapter.Compare(net1, net2);
            if (res != 0)
                return res;

            // An alphanumeric comparer is used here rather than ordinal order, so names with
            // embedded numbers are compared through that comparer.
            res = AlphaNumericComparatorFast.Instance.Compare(net1.DM_FullNetName(), net2.DM_FullNetName());
            if (res != 0)
            {
                if (namesInDescendingOrder)
                    return -res;
                return res;
            }

            // The operands are reversed, so more pins sort first: net1 with 3 pins and net2 with 5
            // gives 5 - 3 = 2, placing net1 after net2.
            res = net2.DM_PinCount() - net1.DM_PinCount();
            if (res != 0)
                return res;

            return NetBaseAdapter.Compare(net1, net2);
        }

        #endregion

        #region Nested Methods

        /// <summary>
        /// When directives carry the same parameter, the copy from the directive with the fewest
        /// blankets, and then the fewest connections, is kept.
        /// </summary>
        private IReadOnlyList<ParameterAdapter> CollectParameters()
        {
            var result = new List<ParameterAdapter>();

            // OrderBy is stable, so directives with equal blanket and connection counts keep their
            // DirectiveObjects order.
            var ordered = DirectiveObjects
                .OrderBy(dirObject => dirObject.DirectiveObject.GetBlanketsIds().Count)
                .ThenBy(dirObject => dirObject.DirectiveObject.GetConnectionsIds().Count);

            foreach (var dirObject in ordered)
            {
                // Current and power probe directives contribute no parameters to the net.
                if (dirObject.IsCurrentOrPowerProbe())
                    continue;

                foreach (var dirObjectParameter in dirObject.GetParameters())
                {
                    // Duplicates are detected by name and value, both compared case-insensitively,
                    // so "Width=10" and "WIDTH=10" from two directives yield one parameter.
                    if (result.All(param => !param.AreSameByNameValue(dirObjectParameter)))
                    {
                        result.Add(new ParameterAdapter(
                            Model.Layer3Id.Create(),
                            dirObjectParameter.Parameter,
                            this,
                            dirObject));
                    }
                }
            }

            // The final order comes from the blanket-aware comparer, so it does not depend on the
            // directive order used for deduplication above.
            result.Sort(ParameterAdapter.CompareWithBlankets);
            return result;
        }

        #endregion

        #region INet interface - not for public usage

        public IReadOnlyList<ParameterAdapter> GetParameters()
        {
            return parameters.Value;
        }

        /// <summary>
        /// Items on a flattened owner document do not change SignalType.
        /// </summary>
        public override void AddItem(NetItemAdapter item)
        {
            if (!(OwnerDocument is DocumentFlattenedAdapter))
            {
                var type = item.GetSignalType();
                if (type.Length != 0)
                {
                    // Keeps the ordinal case-insensitive minimum: after "Digital" arrives, a later
                    // "Analog" replaces it and a later "Power" does not; empty types are ignored.
                    if (SignalType.Length == 0 ||
                        string.Compare(type, SignalType, System.StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        SignalType = type;
                    }
                }
            }

            base.AddItem(item);
        }

        /// <summary>
        /// Each connection reaches the collector once, even when several lines share it, because
        /// the Layer2Id set filters repeats.
        /// </summary>
        public void AssignNetIndices(NetIndexCollector netIndexCollector)
        {
            var visitedLinesConnections = new HashSet<Layer2Id>();
            foreach (var line in Lines)
            {
                if (visitedLinesConnections.Add(line.Connection.Id))
                    netIndexCollector.Add(line.Connection);
            }
        }

        /// <summary>
        /// Lazily yields physical documents for the signal's schematic and hierarchy path pairs;
        /// lookups that return null are skipped, and other signal kinds yield nothing.
        /// </summary>
        public IEnumerable<DocumentPhysicalAdapter> GetOwnerDocumentPhysicalAdapters()
        {
            switch (Signal)
            {
                case Model.GlobalSignalInfo global:
                    // Repeated pairs are filtered with List.Contains, which relies on
                    // HierarchyObjId's own equality.
                    var alreadyReturned = new List<Model.HierarchyObjId>();
                    foreach (var localSignal in global.LocalSignals)
                    {
                        var hierarchyObj = new Model.HierarchyObjId(localSignal.SchematicData.Id, localSignal.HierarchyPath);
                        if (!alreadyReturned.Contains(hierarchyObj))
                        {
                            alreadyReturned.Add(hierarchyObj);
                            var physAdapter = Project.GetDocumentPhysicalAdapter(hierarchyObj);
                            if (physAdapter != null)
                                yield return physAdapter;
                        }
                    }
                    break;
                // A local signal has one pair, so it yields at most one document.
                case Model.LocalSignalInfo local:
                    var hierarchyObjId = new Model.HierarchyObjId(local.SchematicData.Id, local.HierarchyPath);
                    var documentPhysicalAdapter = Project.GetDocumentPhysicalAdapter(hierarchyObjId);
                    if (documentPhysicalAdapter != null)
                        yield return documentPhysicalAdapter;
                    break;
            }
        }
        #endregion

        #region INet members

        public override IParameter DM_Parameters(int argIndex)
        {
            return this.parameters.Value[argIndex];
        }

        public override int DM_ParameterCount()
        {
            return this.parameters.Value.Count;
        }

        public override string DM_LongDescriptorString()
        {
            string suffix = this.DM_IsInferredObject() ? " (Inferred)" : string.Empty;
            return $"Wire {this.DM_FullNetName()}{suffix}";
        }

        public override string DM_ShortDescriptorString()
        {
            return this.DM_FullNetName();
        }

        public override string DM_PrimaryCrossProbeString()
        {
            return this.DM_FullNetName();
        }

        public override int DM_NetIndex_Flat()
        {
            return this.Index;
        }

        /// <summary>
        /// Flattened documents always report 0; otherwise the index is shifted to zero-based, so
        /// Index 5 gives 4.
        /// </summary>
        public override int DM_NetIndex_Sheet()
        {
            return (this.OwnerDocument is DocumentFlattenedAdapter) ? 0 : (this.Index - 1);
        }

        /// <summary>
        /// Only the first line's connection is consulted; a net with no lines falls back to the
        /// base result.
        /// </summary>
        public override int DM_NetIndex_SubNet()
        {
            var line = Lines.FirstOrDefault();
            return line != null ? netsIndicesProvider(line.Connection) : base.DM_NetIndex_SubNet();
        }

        /// <summary>
        /// A calculated value is produced only for a ParameterAdapter whose original owner is a
        /// directive on a DocumentAdapter; it is evaluated against this net's full parameter list
        /// and the directive's schematic and hierarchy path, and every other case defers to the
        /// base.
        /// </summary>
        public override string DM_CalculateParameterValue(IParameter argParameter)
        {
            if (argParameter is ParameterAdapter parameterAdapter &&
                parameterAdapter.OriginalOwnerObject is NetItemDirectiveAdapter directive &&
                directive.DM_OwnerDocument() is DocumentAdapter documentAdapter)
            {
                return GetCalculatedParameterValue(
                    argParameter,
                    TObjectId.eSchNet,
                    parameters.Value,
                    Project.ProjectData,
                    documentAdapter.Schematic,
                    directive.HierarchyPath);
            }
            return base.DM_CalculateParameterValue(argParameter);
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eNetObject;
        }

        /// <summary>
        /// Returns null when no parameter has that name.
        /// </summary>
        public override string DM_GetStringParameterValue(string argParameterName)
        {
            return DM_GetParameterByName(argParameterName)?.DM_Value();
        }

        /// <summary>
        /// Names match case-insensitively and the first match in sorted list order wins.
        /// </summary>
        public override IParameter DM_GetParameterByName(string argParameterName)
        {
            return parameters.Value.FirstOrDefault(p => string.Equals(p.DM_Name(), argParameterName, System.StringComparison.OrdinalIgnoreCase));
        }

        public override bool IsValidForComparision()
        {
            return NetAdapterUtils.IsValidForComparision(this, this.Items, this.RemovedItems, this.Project);
        }

        public override int MemberCount()
        {
            return DM_PinCount();
        }

        public override IDMObject GetMemberObject(int index)
        {
            return DM_Pins(index);
        }

        /// <summary>
        /// A plain net gives a scope such as InNet('CLK'); a bus section prefers its ClassName
        /// parameter value and otherwise uses its own name inside InNetClass.
        /// </summary>
        public override string GetRuleScope()
        {
            if (!DM_IsBusSection())
                return $"InNet('{DM_FullNetName()}')";

            var classNameParam = parameters.Value.FirstOrDefault(param => "ClassName".Equals(param.DM_Name(), System.StringComparison.OrdinalIgnoreCase));
            if (classNameParam != null)
                return $"InNetClass('{classNameParam.DM_Value()}')";
            return $"InNetClass('{DM_FullNetName()}')";
        }

        public virtual INetItem DM_AllNetItems(int argIndex)
        {
            return Items.Get<NetItemAdapter>(argIndex);
        }

        public INetItem DM_RemovedNetItems(int argIndex)
        {
            return RemovedItems.Get<NetItemAdapter>(argIndex);
        }

        public INetItem DM_Directives(int argIndex)
        {
            return DirectiveObjects[argIndex];
        }

        /// <summary>
        /// The index is passed together with the pin type filter, so it selects among that item
        /// type rather than among all items; the other typed getters below work the same way with
        /// their own types.
        /// </summary>
        public virtual INetItem DM_Pins(int argIndex)
        {
            return Items.Get<NetItemAdapter>(argIndex, IDMObjectType.ePin);
        }

        public INetItem DM_PowerObjects(int argIndex)
        {
            return Items.Get<NetItemAdapter>(argIndex, IDMObjectType.ePowerObject);
        }

        public INetItem DM_Ports(int argIndex)
        {
            return Items.Get<NetItemAdapter>(argIndex, IDMObjectType.ePort);
        }

        public ICrossSheet DM_CrossSheetConnectors(int argIndex)
        {
            return Items.Get<NetItemCrossSheetAdapter>(argIndex, IDMObjectType.eCrossSheet);
        }

        public INetItem DM_NetLabels(int argIndex)
        {
            return Items.Get<NetItemAdapter>(argIndex, IDMObjectType.eLabel);
        }

        public INetItem DM_SheetEntrys(int argIndex)
        {
            return Items.Get<NetItemAdapter>(argIndex, IDMObjectType.eSheetEntry);
        }

        public ILine DM_Lines(int argIndex)
        {
            return Lines[argIndex];
        }

        public virtual INet DM_SubWires(int argIndex)
        {
            return null;
        }

        public virtual int DM_AllNetItemCount()
        {
            return Items.Count();
        }

        public int DM_RemovedNetItemCount()
        {
            return RemovedItems.Count();
        }

        public int DM_DirectiveCount()
        {
            return DirectiveObjects.Count;
        }

        public virtual int DM_PinCount()
        {
            return Items.Count(IDMObjectType.ePin);
        }

        public int DM_PowerObjectCount()
        {
            return Items.Count(IDMObjectType.ePowerObject);
        }

        public int DM_PortCount()
        {
            return Items.Count(IDMObjectType.ePort);
        }

        public int DM_CrossSheetConnectorCount()
        {
            return Items.Count(IDMObjectType.eCrossSheet);
        }

        public int DM_NetLabelCount()
        {
            return Items.Count(IDMObjectType.eLabel);
        }

        public int DM_SheetEntryCount()
        {
            return Items.Count(IDMObjectType.eSheetEntry);
        }

        public int DM_LineCount()
        {
            return Lines.Count;
        }

        public virtual int DM_SubWireCount()
        {
            return 0;
        }

        public TPinElectrical DM_Electric()
        {
            return ElectricalType;
        }
        public string DM_ElectricalString()
        {
            // ElectricalType is used directly as the key into the electrical strings table.
            return RT_Workspace.Consts.cElectricalStrings[ElectricalType];
        }

        public string DM_SignalType()
        {
            return UDMUtils.GetValueToReturn(SignalType);
        }

        public int DM_AutoNumber()
        {
            return Index;
        }

        public virtual TNetScope DM_Scope()
        {
            return GetScope();
        }

        public virtual string DM_CalculatedNetName()
        {
            return DM_FullNetName();
        }

        public string DM_HiddenNetName()
        {
            return null;
        }

        public bool DM_IsAutoGenerated()
        {
            return false;
        }

        public virtual bool DM_IsLocal()
        {
            return IsLocal();
        }

        public string DM_NetNumber()
        {
            return Index.ToString();
        }

        public virtual string DM_NetName()
        {
            return DM_FullNetName();
        }

        /// <summary>
        /// Every name-based member here, including comparison, rule scope and colour lookup, goes
        /// through this method, so OverrideNetName affects all of them.
        /// </summary>
        public virtual string DM_FullNetName()
        {
            if (!string.IsNullOrEmpty(OverrideNetName))
                return OverrideNetName;
            return Signal.FullNameInfo.FullName;
        }

        public string DM_TooltipText(string physicalRoomName)
        {
            return TooltipUtils.GetNetTooltipText(this, physicalRoomName);
        }

        public virtual string DM_BusRange1()
        {
            return null;
        }

        public virtual string DM_BusRange2()
        {
            return null;
        }

        public virtual int DM_BusRangeValue1()
        {
            return -1;
        }

        public virtual int DM_BusRangeValue2()
        {
            return -1;
        }

        public virtual int DM_BusIndex()
        {
            return -1;
        }

        public virtual int DM_BusWidth()
        {
            return 1;
        }

        public virtual TBusKind DM_BusKind()
        {
            return TBusKind.eBusKind_Unrolled;
        }

        public virtual bool DM_IsBusElement()
        {
            return false;
        }

        public virtual bool DM_IsBusSection()
        {
            return false;
        }

        public virtual bool DM_IsBusMember()
        {
            return false;
        }

        public virtual bool DM_RangeDefinedByValue()
        {
            return false;
        }

        public virtual string DM_BusPrefix()
        {
            return null;
        }

        /// <summary>
        /// Counts by subtraction: 7 items of which 4 are pins gives 3.
        /// </summary>
        public virtual int DM_CountOfNonPinItems()
        {
            return Items.Count() - Items.Count(IDMObjectType.ePin);
        }

        public virtual int DM_CountOfElectricalType(TPinElectrical argElectric)
        {
            return NetAdapterUtils.GetCountOfElectricalType(argElectric, Items);
        }

        /// <summary>
        /// Returns true at the first NoErc directive that has error kinds to suppress, or
        /// all-suppress set, or a connection-pair string that is not null, empty or only whitespace.
        /// </summary>
        public bool DM_SuppressERC()
        {
            foreach (var directive in DirectiveObjects)
            {
                if (directive.Info.Value is NoErc noErc)
                {
                    if (noErc.GetErrorKindSetToSuppress().Count > 0 ||
                        !string.IsNullOrWhiteSpace(noErc.GetConnectionPairsToSuppress()) ||
                        noErc.GetSuppressAll())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public virtual INet DM_BusSectionParent()
        {
            return null;
        }

        public INetItem DM_RemovedHarnessEntries(int argIndex)
        {
            return RemovedHarnessEntries[argIndex];
        }

        public int DM_RemovedHarnessEntryCount()
        {
            return RemovedHarnessEntries.Count;
        }

        public virtual string DM_HarnessType()
        {
            return null;
        }

        public void DM_DoCrossProbe()
        {
            (Compiler.SchCompilator.Instance?.GetIDMObjectHelper() as DMObjectInteraction.Interfaces.IDMObjectHelper)?.DMObject_DoCrossProbe(this);
        }

        /// <summary>
        /// Looks the net up by full name in the original project; if the project or net info is
        /// absent, the constant 0x20000000 is returned.
        /// </summary>
        public uint DM_NetColor()
        {
            var netInfo = Project.ProjectData.Owner.OriginalProject?.DM_NetInfoByName(DM_FullNetName());
            return netInfo?.GetNetColor() ?? 0x20000000;
        }

        /// <summary>
        /// For a DocumentAdapter, the answer depends on whether any local signal lies on that
        /// document; any other argument is judged only by whether it is a flattened document.
        /// </summary>
        public bool DM_HasItemOnDocument(IDocument argDocument)
        {
            if (argDocument is DocumentAdapter document)
            {
                var documentFullPath = document.DM_FullPath();

                // File paths match case-insensitively, and a physical document additionally
                // requires the same hierarchy path, so one sheet used twice in a hierarchy matches
                // only its own instance.
                bool IsSignalOnDocument(Model.LocalSignalInfo localSignal)
                {
                    var filePath = localSignal.SchematicData.GetFilePath();
                    if (!string.IsNullOrEmpty(filePath) &&
                        filePath.Equals(documentFullPath, System.StringComparison.OrdinalIgnoreCase))
                    {
                        if (document is DocumentPhysicalAdapter physicalDocument)
                            return localSignal.HierarchyPath.Equals(physicalDocument.HierarchyPath);
                        return true;
                    }
                    return false;
                }

                switch (Signal)
                {
                    case Model.GlobalSignalInfo global:
                        foreach (var localSignal in global.LocalSignals)
                        {
                            if (IsSignalOnDocument(localSignal))
                                return true;
                        }
                        return false;

                    case Model.LocalSignalInfo local:
                        return IsSignalOnDocument(local);
                }
            }

            // Reached for non-DocumentAdapter arguments and for signals that are neither global
            // nor local.
            return argDocument is DocumentFlattenedAdapter;
        }

        #endregion
    }
}
