/*
 * Creates signals for trace objects that the signals creator says should be treated as floating.
 * Each such object is processed once for every hierarchy path of its schematic; it is skipped if a
 * compile mask covers it or if the occurrence collector already holds a matching occurrence. When
 * the object carries bus signals, the collected-occurrence check uses a second info built with the
 * extra argument -2, while the signal is still created from the plain info. Sheet entries on
 * repeated sheet symbols get one occurrence per repeat value. Every created signal has its visited
 * links and pins recorded in the compilation state, and it is then added to the compiled data.
 */
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Compilation.Model.Annotation;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Data.Project;
using Melnotro.Sch.SignalCreator;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Compiler.Processors
{
    /// <summary>
    /// Draws project, hierarchies and collectors from compiledData and builds signals through the
    /// shared signalsCreator.
    /// </summary>
    public class TraceObjectsProcessor : IObjectsProcessor
    {
        private readonly SignalsCreator signalsCreator;

        private readonly CompiledData compiledData;

        public TraceObjectsProcessor(SignalsCreator signalsCreator, CompiledData compiledData)
        {
            this.signalsCreator = signalsCreator;
            this.compiledData = compiledData;
        }

        public void Process(CompilationState compilationState)
        {
            ProjectHierarchies hierarchies = compiledData.Hierarchies;
            foreach (ITraceObject item in compiledData.Project.GetTraceObjects())
            {
                // Objects not treated as floating are skipped entirely, before any hierarchy
                // lookup.
                if (!signalsCreator.ShouldBeTreatedAsFloating(item))
                {
                    continue;
                }
                Layer2Id schematicId = item.GetSchematicId();
                // A schematic used in several places has several hierarchy paths, so one object
                // can produce one signal per place.
                foreach (HierarchyPath allHierarchy in hierarchies.GetAllHierarchy(schematicId))
                {
                    this.ProcessTraceObject(item, schematicId, allHierarchy, compilationState);
                }
            }
        }

        private void ProcessTraceObject(ITraceObject traceObject, Layer2Id schematicId, HierarchyPath hierarchyPath, CompilationState compilationState)
        {
            // Looked up on every call because each trace object can belong to a different
            // schematic.
            CompileMasksCollector compileMasksCollector = compiledData.Project.GetSchematic(schematicId).GetCompileMasksCollector();
            ObjectsOccurrencesCollector objectsOccurrencesCollector = compiledData.GetObjectsOccurrencesCollector();
            // Trace object types not listed here are ignored without producing a signal.
            switch (traceObject)
            {
                case NetLabel netLabel:
                    if (compileMasksCollector.IsMasked(netLabel))
                    {
                        break;
                    }
                    var occurrenceInfoForNetLabel = new OutLinkInfo(Layer3Id.Create(), TObjectId.NetLabel, netLabel, hierarchyPath);
                    // For a plain label this is the same instance as the signal info, so the check
                    // and the creation use one object.
                    var occurrenceInfoForBusSignalLabel = netLabel.Signals.Value.IsBusSignalsLabel()
                        ? new OutLinkInfo(Layer3Id.Create(), TObjectId.NetLabel, netLabel, hierarchyPath, -2)
                        : occurrenceInfoForNetLabel;
                    if (!objectsOccurrencesCollector.IsNetLabelOccurrenceCollected(occurrenceInfoForBusSignalLabel))
                    {
                        this.ProcessSignal(signalsCreator.CreateSignal(occurrenceInfoForNetLabel), compilationState);
                    }
                    break;
                case CrossSheetConnector crossSheetConnector:
                    if (compileMasksCollector.IsMasked(crossSheetConnector))
                    {
                        break;
                    }
                    var occurrenceInfoForCrossSheetConnector = new OutLinkInfo(Layer3Id.Create(), TObjectId.CrossSheetConnector, crossSheetConnector, hierarchyPath);
                    // Bus detection reads the connector's pin signals rather than the connector
                    // itself; power objects below do the same.
                    var occurrenceInfoForBusSignalPin = crossSheetConnector.GetPin().Signals.Value.IsBusSignalsLabel()
                        ? new OutLinkInfo(Layer3Id.Create(), TObjectId.CrossSheetConnector, crossSheetConnector, hierarchyPath, -2)
                        : occurrenceInfoForCrossSheetConnector;
                    if (!objectsOccurrencesCollector.IsCrossSheetOccurrenceCollected(occurrenceInfoForBusSignalPin))
                    {
                        this.ProcessSignal(signalsCreator.CreateSignal(occurrenceInfoForCrossSheetConnector), compilationState);
                    }
                    break;
                case Port port:
                    if (compileMasksCollector.IsMasked(port))
                    {
                        break;
                    }
                    // Ports use PortInfo without a TObjectId, unlike the OutLinkInfo cases above.
                    var occurrenceInfoForPort = new PortInfo(Layer3Id.Create(), port, hierarchyPath);
                    var occurrenceInfoForBusSignalPort = port.Signals.Value.IsBusSignalsLabel()
                        ? new PortInfo(Layer3Id.Create(), port, hierarchyPath, -2)
                        : occurrenceInfoForPort;
                    if (!objectsOccurrencesCollector.IsPortOccurrenceCollected(occurrenceInfoForBusSignalPort))
                    {
                        this.ProcessSignal(signalsCreator.CreateSignal(occurrenceInfoForPort), compilationState);
                    }
                    break;
                case PowerObject powerObject:
                    if (compileMasksCollector.IsMasked(powerObject))
                    {
                        break;
                    }
                    var occurrenceInfoForPowerObject = new OutLinkInfo(Layer3Id.Create(), TObjectId.PowerObject, powerObject, hierarchyPath);
                    var occurrenceInfoForBusSignalPowerObject = powerObject.GetPin().Signals.Value.IsBusSignalsLabel()
                        ? new OutLinkInfo(Layer3Id.Create(), TObjectId.PowerObject, powerObject, hierarchyPath, -2)
                        : occurrenceInfoForPowerObject;
                    if (!objectsOccurrencesCollector.IsPowerObjectOccurrenceCollected(occurrenceInfoForBusSignalPowerObject))
                    {
                        this.ProcessSignal(signalsCreator.CreateSignal(occurrenceInfoForPowerObject), compilationState);
                    }
                    break;
                case SheetEntry sheetEntry:
                    if (!compileMasksCollector.IsMasked(sheetEntry))
                    {
                        // A repeat entry only fans out when its owner's designator also parses as
                        // a repeat; otherwise it falls through to a single occurrence with no
                        // repeat value.
                        if (sheetEntry.IsRepeat())
                        {
                            RepeatsNames repeatsNames = RepeatsNames.Create(sheetEntry.OwnerObject.GetDesignator());
                            if (repeatsNames.IsRepeat)
                            {
                                foreach (int repeatValue in repeatsNames.GetValues())
                                {
                                    addOccurrence(sheetEntry, repeatValue);
                                }
                                // Skips the single addOccurrence below, so a repeated entry is not
                                // also added once without a value.
                                break;
                            }
                        }
                        addOccurrence(sheetEntry);
                    }
                    break;
            }

            // Captures hierarchyPath, the occurrence collector and compilationState from the
            // enclosing call; the null repeat value marks a non-repeated entry.
            void addOccurrence(SheetEntry sheetEntry, int? repeatValue = null)
            {
                var occurrenceInfoForSheetEntry = new SheetEntryInfo(Layer3Id.Create(), sheetEntry, hierarchyPath, null, null, repeatValue);
                var occurrenceInfoForBusSignalSheetEntry = sheetEntry.Signals.Value.IsBusSignalsLabel()
                    ? new SheetEntryInfo(Layer3Id.Create(), sheetEntry, hierarchyPath, -2, null, repeatValue)
                    : occurrenceInfoForSheetEntry;
                if (!objectsOccurrencesCollector.IsSheetEntryOccurrenceCollected(occurrenceInfoForBusSignalSheetEntry))
                {
                    this.ProcessSignal(signalsCreator.CreateSignal(occurrenceInfoForSheetEntry), compilationState);
                }
            }
        }

        /// <summary>
        /// Records links and pins in the state before adding the signal to compiled data.
        /// GetVisitedPins takes no argument, so it reads the creator's own state; every call here
        /// comes right after the matching CreateSignal.
        /// </summary>
        private void ProcessSignal(SignalInfo signal, CompilationState compilationState)
        {
            compilationState.AddVisitedConnectionLinks(signal);
            compilationState.AddVisitedPins(this.signalsCreator.GetVisitedPins(), signal);
            compiledData.AddSignal(signal);
        }
    }
}
