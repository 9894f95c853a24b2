/*
 * Static helpers used by the processors to link local signals that belong to different global
 * signal groups. A local signal is paired with another when both have the same schematic id and
 * hierarchy path. One helper links sub-signals and wide signals, another links bus signals and
 * wide signals, and a third copies a wide signal's sub-signal ids into a bus signal's context. A
 * separate helper picks one harness type from those connected to a link.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Utils;

using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.Compilation.Compiler.Processors
{
    public static class ProcessorsUtils
    {
        /// <summary>
        /// A local wide signal with no local sub-signal in the same schematic instance is skipped.
        /// When there is a match, the wide context records the sub-signal id.
        /// </summary>
        public static void TryConnectSubAndWideSignalsLocally(GlobalSignalInfo globalSubSignal, GlobalSignalInfo globalWideSignal)
        {
            if (globalSubSignal == null || globalWideSignal == null)
                return;

            foreach (var localWideSignal in globalWideSignal.LocalSignals)
            {
                var localSubSignal = globalSubSignal.LocalSignals.FirstOrDefault(signal =>
                    signal.SchematicData.Id.Equals(localWideSignal.SchematicData.Id) &&
                    signal.HierarchyPath.Equals(localWideSignal.HierarchyPath));
                if (localSubSignal == null)
                    continue;

                if (localWideSignal.Context is WideSignalContext localWideSignalContext)
                {
                    localWideSignalContext.AddSubSignalId(localSubSignal.Id);
                }

                if (localSubSignal.Context is SubSignalContext localSubSignalContext)
                {
                    // A sub-signal's wide id is set only while it is still Layer3Id.Empty, so the
                    // first wide signal linked to it wins.
                    if (localSubSignalContext.WideSignalId.Equals(Layer3Id.Empty))
                    {
                        localSubSignalContext.SetWideSignalId(localWideSignal.Id);
                    }
                }
            }
        }

        public static void TryConnectBusAndWideSignalsLocally(GlobalSignalInfo globalBusSignal,
            GlobalSignalInfo globalWideSignal, Dictionary<Layer3Id, WideSignalContext> wideSignalsContexts = null)
        {
            if (globalBusSignal == null || globalWideSignal == null)
                return;

            foreach (var localWideSignal in globalWideSignal.LocalSignals)
            {
                // First throws when no match exists, so every local wide signal must have a local
                // bus signal in the same schematic instance.
                var localBusSignal = (SignalInfo)globalBusSignal.LocalSignals.First(signal =>
                            signal.SchematicData.Id.Equals(localWideSignal.SchematicData.Id) &&
                            signal.HierarchyPath.Equals(localWideSignal.HierarchyPath));

                CopyWideSignalSubSignalsToBusSignal(localBusSignal, localWideSignal, wideSignalsContexts);

                if (localBusSignal.Context is BusSignalContext busSignalContext)
                {
                    busSignalContext.AddWideSignalId(localWideSignal.Id);
                }
            }
        }

        /// <summary>
        /// Does nothing unless both contexts have the expected types. The optional dictionary
        /// collects wide contexts, and Dictionary.Add throws if the same wide signal id is added
        /// twice.
        /// </summary>
        public static void CopyWideSignalSubSignalsToBusSignal(SignalInfo busSignal, SignalInfo wideSignal,
            Dictionary<Layer3Id, WideSignalContext> wideSignalsContexts = null)
        {
            if (busSignal.Context is BusSignalContext busSignalContext1)
            {
                if (wideSignal.Context is WideSignalContext wideSignalContext)
                {
                    wideSignalsContexts?.Add(wideSignal.Id, wideSignalContext);
                    foreach (var subSignalId in wideSignalContext.SubSignalsIds)
                    {
                        busSignalContext1.AddSubSignalId(subSignalId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the connected harness type that sorts lowest under AlphaNumericComparatorFast,
        /// or null when none are connected.
        /// </summary>
        public static string GetHarnessTypeToUse(ConnectionLink signalHarnessLink, IMaskingDataProvider dataProvider)
        {
            var harnessType = default(string);

            var connectedHarnessTypes = ConnectionSignalUtils.GetConnectedHarnessTypes(signalHarnessLink, dataProvider);
            foreach (var type in connectedHarnessTypes)
            {
                // The first type is taken while nothing is chosen yet. After that, a type replaces
                // the choice only if it is non-empty and compares lower.
                if (string.IsNullOrEmpty(harnessType) ||
                    (type.Length != 0 && AlphaNumericComparatorFast.Instance.Compare(type, harnessType) < 0))
                {
                    harnessType = type;
                }
            }

            return harnessType;
        }
    }
}
