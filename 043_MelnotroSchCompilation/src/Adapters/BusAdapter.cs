/*
 * Presents a compiled bus signal through IBus. The BusSignalContext supplies the kind, prefix,
 * width, range and two id lists: single-wire sub-signals and wider sections. Net adapters for
 * those ids are not stored. They are requested on each call from the netsProvider delegate,
 * together with this bus's signal. Names and cross-probe strings come from the signal's full name.
 * Compare orders by the base null rule, then by full bus name alphanumerically, then by
 * NetBaseAdapter.Compare.
 */
#region Usings
using System;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Schematic;
using Rt_Util;
using RT_SchDataModel;
using RT_Workspace;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.SignalCreator.Project;
#endregion

namespace Melnotro.Sch.Compilation.Adapters
{
    public class BusAdapter : NetBaseAdapter, IBus
    {
        private readonly BusSignalContext signalContext;
        /// <summary>
        /// Called with a sub-signal or section id and this bus's signal; it may return null, which
        /// DM_HasItemOnDocument tolerates.
        /// </summary>
        private readonly Func<Layer3Id, SignalInfo, NetAdapter> netsProvider;

        public BusAdapter(Layer3Id id, SignalInfo signal, ProjectAdapter project, Func<SignalInfo, DocumentBaseAdapter> ownerDocumentProvider, BusSignalContext signalContext, Func<Layer3Id, SignalInfo, NetAdapter> netsProvider) : base(id, signal, project, ownerDocumentProvider)
        {
            this.signalContext = signalContext;
            this.netsProvider = netsProvider;
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eBus;
        }

        /// <summary>
        /// The base comparer returns non-zero only when exactly one side is null, which also keeps
        /// the later calls from dereferencing a null bus.
        /// </summary>
        public static int Compare(BusAdapter bus1, BusAdapter bus2)
        {
            var num = BaseAdapter.Compare(bus1, bus2);
            if (num != 0)
            {
                return num;
            }

            num = AlphaNumericComparatorFast.Instance.Compare(bus1.DM_FullBusName(), bus2.DM_FullBusName());
            return num != 0 ? num : NetBaseAdapter.Compare(bus1, bus2);
        }

        public override string DM_LongDescriptorString()
        {
            return "Bus " + DM_FullBusName();
        }

        public override string DM_ShortDescriptorString()
        {
            return DM_FullBusName();
        }

        public override string DM_PrimaryCrossProbeString()
        {
            return DM_FullBusName();
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eBus;
        }

        public INet DM_Wires(int argIndex)
        {
            // Vector buses use the index as given; every other kind reads the list from the end.
            // With 8 sub-signals, index 0 maps to SubSignalsIds[7] and index 7 to
            // SubSignalsIds[0].
            var index = signalContext.Kind == TBusKind.eBusKind_Vector ? argIndex : signalContext.SubSignalsIds.Count - argIndex - 1;
            return netsProvider(signalContext.SubSignalsIds[index], Signal);
        }

        public INet DM_Sections(int argIndex)
        {
            return netsProvider(signalContext.WideSignalsIds[argIndex], Signal);
        }

        public int DM_WireCount()
        {
            return signalContext.SubSignalsIds.Count;
        }

        public int DM_SectionCount()
        {
            return signalContext.WideSignalsIds.Count;
        }

        public TNetScope DM_Scope()
        {
            return GetScope();
        }

        public TPinElectrical DM_Electric()
        {
            return ElectricalType;
        }

        public string DM_SignalType()
        {
            return null;
        }

        public string DM_FullBusName()
        {
            return Signal.FullNameInfo.FullName;
        }

        public string DM_BusName()
        {
            return signalContext.Prefix;
        }

        /// <summary>
        /// The range bound comes from NetBaseAdapterUtils and is rendered as a decimal string, e.g.
        /// 7 becomes "7"; the Value variants return the same number as an int.
        /// </summary>
        public string DM_BusRange1()
        {
            return NetBaseAdapterUtils.GetBusRangeValue1(signalContext == null ? null : signalContext).ToString();
        }

        public string DM_BusRange2()
        {
            return NetBaseAdapterUtils.GetBusRangeValue2(signalContext == null ? null : signalContext).ToString();
        }

        public int DM_BusRangeValue1()
        {
            return NetBaseAdapterUtils.GetBusRangeValue1(signalContext == null ? null : signalContext);
        }

        public int DM_BusRangeValue2()
        {
            return NetBaseAdapterUtils.GetBusRangeValue2(signalContext == null ? null : signalContext);
        }

        public TBusKind DM_BusKind()
        {
            return signalContext.Kind;
        }

        public int DM_BusWidth()
        {
            return signalContext.Width;
        }

        public bool DM_RangeDefinedByValue()
        {
            return true;
        }

        public bool DM_IsLocal()
        {
            return IsLocal();
        }

        /// <summary>
        /// For a sheet document, the bus is on it when any wire or section net reports an item
        /// there; null nets are skipped. A flattened document always answers true, and any other
        /// document kind answers false.
        /// </summary>
        public bool DM_HasItemOnDocument(IDocument argDocument)
        {
            if (argDocument is DocumentAdapter)
            {
                var num = DM_WireCount();
                for (var i = 0; i < num; i++)
                {
                    var iNet = DM_Wires(i);
                    if (iNet != null && iNet.DM_HasItemOnDocument(argDocument))
                    {
                        return true;
                    }
                }

                var num2 = DM_SectionCount();
                for (var i = 0; i < num2; i++)
                {
                    var iNet2 = DM_Sections(i);
                    if (iNet2 != null && iNet2.DM_HasItemOnDocument(argDocument))
                    {
                        return true;
                    }
                }

                return false;
            }

            return argDocument is DocumentFlattenedAdapter;
        }
    }
}
