/*
 * Wraps one schematic pin as a net item that answers the workspace's pin queries. Designator,
 * footprint and part identity come from the owning PartAdapter, while location, hidden and
 * inferred flags and swap ids come from the pin's SchData. The parameter list is built on first
 * use from the pin's own schematic data plus the parameters of current or power probes connected
 * to the pin, and is kept sorted. DM_AddParameterBase adds to that same list. The net index needs
 * SetNetsIndicesProvider to be called first; until then DM_NetIndex_SubNet returns -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using NLog;
using RT_Workspace;
using RT_SchDataModel;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class NetItemPinAdapter : NetItemAdapter, IPin
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Hides the base Info with an `as` cast, so it yields null when the base info is not a
        /// PinInfo; most members below dereference it directly.
        /// </summary>
        public new PinInfo Info => base.Info as PinInfo;
        public PartAdapter Part { get; }
        public TPinElectrical ElectricalType { get; }
        public bool IsDuplicate { get; set; } = false;

        /// <summary>
        /// Captured once from the pin's SchData and returned by DM_PinName; DM_PinNumber reads
        /// Info.PinName instead.
        /// </summary>
        private readonly string pinName;
        /// <summary>
        /// Deferred so probe lookup and sorting run only when a parameter member is first used; the
        /// copy constructor shares this same instance.
        /// </summary>
        private readonly Lazy<List<ParameterAdapter>> parameters; 
        /// <summary>
        /// Maps a connection link to a net index; stays null until SetNetsIndicesProvider is
        /// called, and DM_NetIndex_SubNet returns -1 meanwhile.
        /// </summary>
        private Func<ConnectionLink, int> netsIndicesProvider;

        public NetItemPinAdapter(Layer3Id id, HierarchyPath hierarchyPath, PinInfo info,
            Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider, Func<BaseObjectInfo, string> idProvider,
            PartAdapter part, TPinElectrical electricalType)
            : base(id, hierarchyPath, info, ownerDocumentProvider, idProvider)
        {
            Part = part;
            ElectricalType = electricalType;
            // The name is read eagerly, so Info must already resolve to a PinInfo whose Value and
            // SchData are set when this constructor runs.
            pinName = Info.Value.SchData.GetName();
            parameters = new Lazy<List<ParameterAdapter>>(CollectParameters);
        }

        /// <summary>
        /// Copies the pin under a new id but reuses the source's Lazy parameter list, so parameters
        /// added through either object appear in both.
        /// </summary>
        protected NetItemPinAdapter(Layer3Id id, NetItemPinAdapter netItemPin) : base(id, netItemPin)
        {
            Part = netItemPin.Part;
            ElectricalType = netItemPin.ElectricalType;
            IsDuplicate = netItemPin.IsDuplicate;
            pinName = netItemPin.pinName;
            parameters = netItemPin.parameters;
            netsIndicesProvider = netItemPin.netsIndicesProvider;
        }

        #region Lazy Collections

        /// <summary>
        /// Builds the sorted parameter list behind DM_Parameters, DM_ParameterCount and the name
        /// lookups, using the part's project data, schematic and hierarchy path.
        /// </summary>
        private List<ParameterAdapter> CollectParameters()
        {
            var pin = Info.Value;
            var partInfo = Part.PartInfo;
            var projectData = partInfo.ProjectData;
            var schematic = partInfo.Part.GetSchematic(projectData);
            var parameters = new List<ParameterAdapter>();
            // The pin's own schematic parameters are added first; probe parameters are appended
            // after them and the whole list is sorted at the end.
            CollectParametersFromSchDataContainer(parameters, pin.SchData, projectData, schematic, partInfo.HierarchyPath);
            // Hidden and inferred pins skip the probe scan, so they carry only their own
            // parameters.
            if (DM_IsHidden() == false && DM_IsInferredObject() == false)
            {
                foreach (var powerPort in OwnerNetLogical.GetDirectiveObjects())
                {
                    // A directive object of the owning logical net contributes only if it is a
                    // current or power probe placed at a location connected to this pin's location
                    // on the part's schematic.
                    if (UDMUtils.IsCurrentOrPowerProbe(powerPort) && SchematicUtils.AreConnected(pin.Location, powerPort.DirectiveObject.Location, schematic))
                    {
                        foreach (var power in powerPort.GetParameters())
                        {
                            // Each probe parameter gets a fresh id and records the probe as its
                            // source, unlike parameters added through DM_AddParameterBase, whose
                            // source is null.
                            var id = Layer3Id.Create();
                            parameters.Add(new ParameterAdapter(id, power.Parameter, this, powerPort));
                        }
                    }
                }
            }

            // Sorting fixes the order that index-based DM_Parameters exposes.
            parameters.Sort(ParameterAdapter.Compare);
            return parameters;
        }

        #endregion

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.ePin;
        }

        /// <summary>
        /// Jumper status depends only on the owning part's component kind; IsValidForComparision
        /// uses it to exclude jumper pins.
        /// </summary>
        public bool IsJumperPin()
        {
            return UDMUtils.IsJumperPin(Part.DM_ComponentKind());
        }
        
        public void SetNetsIndicesProvider(Func<ConnectionLink, int> netsIndicesProvider)
        {
            this.netsIndicesProvider = netsIndicesProvider;
        }
        
        /// <summary>
        /// Orders pins by the base comparison, then the physical part designator and the pin id
        /// (both with the alphanumeric comparator), then the inferred flag, part id, owner document
        /// and finally location; the first non-zero step decides.
        /// </summary>
        public static int Compare(NetItemPinAdapter pin1, NetItemPinAdapter pin2)
        {
            var result = BaseAdapter.Compare(pin1, pin2);
            if (result != 0)
            {
                return result;
            }
            result = AlphaNumericComparatorFast.Instance.Compare(pin1.DM_PhysicalPartDesignator(), pin2.DM_PhysicalPartDesignator());
            if (result != 0)
            {
                return result;
            }
            result = AlphaNumericComparatorFast.Instance.Compare(pin1.DM_Id(), pin2.DM_Id());
            if (result != 0)
            {
                return result;
            }
            // bool.CompareTo puts false before true, so a real pin sorts ahead of an inferred pin
            // that otherwise ties.
            result = pin1.DM_IsInferredObject().CompareTo(pin2.DM_IsInferredObject());
            if (result != 0)
            {
                return result;
            }
            // A plain difference serves as the sign: part ids 1 and 3 give -2, so the pin of part
            // 1 comes first.
            result = pin1.DM_PartID() - pin2.DM_PartID();
            if (result != 0)
            {
                return result;
            }
            result = CompareOwnerDocuments(pin1, pin2);
            if (result != 0)
            {
                return result;
            }
            return CompareLocations(pin1, pin2);
        }

        #region IPin implementation

        /// <summary>
        /// Indexes the sorted list, so an index outside 0 to DM_ParameterCount()-1 makes the List
        /// indexer throw.
        /// </summary>
        public override IParameter DM_Parameters(int argIndex)
        {
            return parameters.Value[argIndex];
        }

        public override int DM_ParameterCount()
        {
            return parameters.Value.Count;
        }

        public override bool DM_IsInferredObject()
        {
            return Info.Value.IsInferred();
        }

        public override int DM_LocationX()
        {
            return Info.Value.Location.X;
        }

        public override int DM_LocationY()
        {
            return Info.Value.Location.Y;
        }

        public override string DM_LongDescriptorString()
        {
            return ObjectsDescriptorsUtils.GetPinDescriptor(DM_IsInferredObject(), DM_PhysicalPartDesignator(), DM_Id());
        }

        public override string DM_ShortDescriptorString()
        {
            //Returns concatenation of the physical part designator and the name of the component pin eg U1-A23
            return $"{DM_PhysicalPartDesignator()}{'-'}{DM_Id()}";
        }

        public override string DM_PrimaryCrossProbeString()
        {
            //Returns concatenation of the logical part designator and the pin number eg U1-A23
            return $"{DM_LogicalPartDesignator()}{'-'}{DM_PinNumber()}";
        }

        /// <summary>
        /// Returns -1 when no provider is set or the part has no physical owner document. Otherwise
        /// it finds the pin's schematic among the physical project's schematics and passes that
        /// schematic's connection link for the pin's connection id to the provider.
        /// </summary>
        public override int DM_NetIndex_SubNet()
        {
            if (netsIndicesProvider == null)
            {
                return -1;
            }
            var physicalAdapter = Part.GetOwnerDocumentPhysical();
            if (physicalAdapter != null)
            {
                // When the schematic is not found, the null-conditional yields null and the
                // provider receives a null link.
                var connectionLink = Info.Value.GetSchematic(physicalAdapter.Project.Schematics)?.GetConnectionLink(Info.Value.GetConnectionId());
                return netsIndicesProvider(connectionLink);
            }
            return -1;
        }

        /// <summary>
        /// Evaluates the parameter against the full collected list, in the context of the part's
        /// schematic and hierarchy path.
        /// </summary>
        public override string DM_CalculateParameterValue(IParameter argParameter)
        {
            var partInfo = Part.PartInfo;
            var projectData = partInfo.ProjectData;
            var schematic = partInfo.Part.GetSchematic(projectData);
            return GetCalculatedParameterValue(argParameter, GetObjectId(), parameters.Value, projectData,
                schematic, partInfo.HierarchyPath);
        }

        #region Implementation of IDMObject

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eWOPin;
        }

        #endregion
        
        #region Implementation of IParameterContainer

        public override string DM_GetStringParameterValue(string argParameterName)
        {
            return DM_GetParameterByName(argParameterName)?.DM_Value();
        }

        public override IParameter DM_GetParameterByName(string argParameterName)
        {
            // Name match ignores case, and the first match in sorted order wins when two names
            // differ only in case.
            return parameters.Value.FirstOrDefault(p => string.Equals(p.DM_Name(), argParameterName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Forces the lazy collection if it has not run yet, then adds the parameter and re-sorts.
        /// Indices returned by DM_Parameters can shift after a call.
        /// </summary>
        public override void DM_AddParameterBase(string argName, string argValue)
        {
            var info = new ParameterInfo(argName, argValue);
            var parameter = new ParameterAdapter(Layer3Id.Create(), info, this, null);
            parameters.Value.Add(parameter);
            parameters.Value.Sort(ParameterAdapter.Compare);
        }

        #endregion

        #region NetItemSchematicAdapter implementation
        /// <summary>
        /// A pin takes part in comparison only when its part does and it is not a jumper pin.
        /// </summary>
        public override bool IsValidForComparision()
        {
            return Part.IsValidForComparision() && !IsJumperPin();
        }

        public override string GetRuleScope()
        {
            // With designator U1 and pin id A23 this yields HasPad('U1-A23').
            return $"HasPad('{DM_ShortDescriptorString()}')";
        }

        public override ISchDataObject GetSourceObject()
        {
            return Info.Value.SchData;
        }

        #endregion

        #endregion

        #region ISch_* implementation

        public override string DM_ParentID()
        {
            return null;
        }

        public override TPinElectrical DM_Electric()
        {
            return ElectricalType;
        }

        public override string DM_NetName()
        {
            //For PCB Output ignore Netlabel, use signal created ID 
            if (DM_IsHidden() || DM_IsInferredObject())
            {
                //Do not calculate the net names for Hidden/Inferred pins - in order to save execution time.
                if (Info.GlobalSignal == null)
                {
                    return '?'.ToString();
                }
            }

            // Pins whose global signal belongs to a sub-signal context report the bus signal
            // prefix rather than the local signal's name.
            if (Info.GlobalSignal.Context is SubSignalContext subSignalContext)
            {
                return subSignalContext.BusSignalPrefix;
            }

            return Info.LocalSignal.FullNameInfo.Name;
        }

        public override string DM_FlattenedNetName()
        {
            //For PCB Output ignore Netlabel, use signal created ID 
            if (DM_IsHidden() || DM_IsInferredObject()) 
            {
                //Do not calculate the net names for Hidden/Inferred pins - in order to save execution time.
                if (Info.GlobalSignal == null)
                {
                    return '?'.ToString();
                }
            }

            return base.DM_FlattenedNetName();
        }

        public override TPinElectrical DM_Electrical()
        {
            return ElectricalType;
        }

        /// <summary>
        /// Looks up the display text for the pin's electrical type in the shared table.
        /// </summary>
        public override string DM_ElectricalString()
        {
            return RT_Workspace.Consts.cElectricalStrings[ElectricalType];
        }

        public override IPart DM_Part()
        {
            return Part;
        }

        public override int DM_PartID()
        {
            return Part.DM_PartID();
        }

        public override byte DM_DisplayMode()
        {
            return Info.Value.SchData.GetOwnerPartDisplayMode();
        }

        public override string DM_PinName()
        {
            return UDMUtils.GetValueToReturn(pinName);
        }

        public override string DM_PinNumber()
        {
            return UDMUtils.GetValueToReturn(Info.PinName); 
        }

        public override string DM_FullPinName()
        {
            // Same text as DM_ShortDescriptorString: physical designator, '-', pin id.
            return $"{DM_PhysicalPartDesignator()}{'-'}{DM_Id()}";
        }

        public override bool DM_IsHidden()
        {
            return Info.Value.IsHidden();
        }

        public override string DM_LogicalPartDesignator()
        {
            return Part.DM_LogicalDesignator();
        }

        public override string DM_FullLogicalPartDesignator()
        {
            return Part.DM_FullLogicalDesignator();
        }

        public override string DM_PhysicalPartDesignator()
        {
            return Part.DM_PhysicalDesignator();
        }

        public override string DM_FullPhysicalPartDesignator()
        {
            return Part.DM_FullPhysicalDesignator();
        }

        public override string DM_PartUniqueId()
        {
            // Combines the hierarchy path's unique ids with the unique id stored on the pin info;
            // DM_ComponentUniqueId below uses the owner part's unique id instead.
            return HierarchyPath.GetUniqueIdsPathString(Info.PartUniqueId);
        }

        public override string DM_ComponentUniqueId()
        {
            return HierarchyPath.GetUniqueIdsPathString(Info.Part.GetOwnerPart().UniqueId);
        }

        public override string DM_PartType()
        {
            return Part.DM_PartType();
        }

        public override string DM_Footprint()
        {
            return Part.DM_Footprint();
        }

        public override string DM_PinNameNoPartId()
        {
            return DM_Id();
        }

        /// <summary>
        /// The stored swap id holds the part and part-pin ids separated by '|'; the part id is the
        /// first segment. For "A|B" this returns "A", and the value is null when SchData is missing
        /// or the string is empty.
        /// </summary>
        public override string DM_PartSwapId()
        {
            var swapIdsPartAndPartPin = Info.Value.SchData?.GetSwapIdPartAndPartPin();
            if (string.IsNullOrEmpty(swapIdsPartAndPartPin))
            {
                return null;
            }
            // Without a '|' the single segment is both first and last, so DM_PartSwapId and
            // DM_PartPinSwapId return the same text.
            return UDMUtils.GetValueToReturn(swapIdsPartAndPartPin.Split('|').FirstOrDefault());
        }

        public override string DM_PinSwapId()
        {
            return UDMUtils.GetValueToReturn(Info.Value.SchData?.GetSwapIdPin());
        }

        public override string DM_PairSwapId()
        {
            return UDMUtils.GetValueToReturn(Info.Value.SchData?.GetSwapIdPair());
        }

        public override string DM_PartPinSwapId()
        {
            var swapIdsPartAndPartPin = Info.Value.SchData?.GetSwapIdPartAndPartPin();
            if (string.IsNullOrEmpty(swapIdsPartAndPartPin))
            {
                return null;
            }
            // The part-pin id is the last segment: "A|B" yields "B".
            return UDMUtils.GetValueToReturn(swapIdsPartAndPartPin.Split('|').LastOrDefault());
        }

        public override int DM_OwnerPartID()
        {
            return Info.Value.SchData.GetOwnerPartId();
        }

        public override int DM_PinPackageLength()
        {
            // Falls back to the base value when the pin has no SchData.
            return Info.Value.SchData?.GetPinPackageLength() ?? base.DM_PinPackageLength();
        }

        public override double DM_PinPropagationDelay()
        {
            // Same fallback to the base value as the package length when SchData is missing.
            return Info.Value.SchData?.GetPropagationDelay() ?? base.DM_PinPropagationDelay();
        }

        public override bool DM_MatchesPadName(string padName)
        {
            //Note that here "Globally Mapped" mapping has more significance than defined at the net level mapping.
            //Eg. PadName: "R7-2", PinName: "PW6", "Pin Mapping": "2", 
            //the definition of the mapping prevails over current pin name identifier ("PW6")
            var partDesignator = DM_PhysicalPartDesignator();
            // Each mapped designator for "PCBLIB" is joined to the physical designator with '-'
            // and compared with padName ignoring case. The first match returns true, and a pin
            // with no mappings returns false.
            foreach (var pinMapType in UDMUtils.GetMappedPinDesignators(this, "PCBLIB"))
            {
                Logger.Debug("NetItemPinAdapter.DM_CorrespondsToPad (PadName:{0}, PinName:{1}, PinMappedName:{2})",padName, DM_FullPinName(), partDesignator + '-' + pinMapType);
                if (string.Equals($"{partDesignator}{'-'}{pinMapType}", padName, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Debug("NetItemPinAdapter.DM_CorrespondsToPad = TRUE");
                    return true;
                }
            }

            Logger.Debug("NetItemPinAdapter.DM_CorrespondsToPad = FALSE");
            return false;
        }
        #endregion
    }
}
