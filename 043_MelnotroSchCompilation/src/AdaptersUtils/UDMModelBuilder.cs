/*
 * Builds the UDM adapter model from compiled schematic data by running a fixed sequence of
 * collectors. Each collector is created once with the same CompiledData and document provider, and
 * each exposes the adapters it gathered. Later collectors take those adapters as input. Build
 * therefore fixes the order: sheet symbols and harness connectors, then components and net items,
 * then nets, then blankets. Bus signal cleanup comes last.
 */
using System;
using RT_Workspace;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Compilation.Adapters.Collectors;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    /// <summary>
    ///     Used to create the UDM model.
    ///     It is an orchestrator of many different collectors to collect all the different objects: like components, nets, net items...
    /// </summary>
    public class UDMModelBuilder
    {
        /// <summary>
        /// The compiled data shared by every collector; Build reads its parts from here.
        /// </summary>
        public CompiledData CompiledData { get; }
        public SheetSymbolAdaptersCollector SheetSymbolAdaptersCollector { get; }
        public HarnessConnectorAdaptersCollector HarnessConnectorAdaptersCollector { get; }
        public ComponentAdaptersCollector ComponentAdaptersCollector { get; }
        public NetItemAdaptersCollector NetItemAdaptersCollector { get; }
        public NetAdaptersCollector NetAdaptersCollector { get; }
        public BlanketAdaptersCollector BlanketAdaptersCollector { get; }

        /// <summary>
        /// The harness connector and blanket collectors receive neither the project adapter nor the
        /// owner document, only compiled data and the document provider.
        /// </summary>
        public UDMModelBuilder(ProjectAdapter projectAdapter, CompiledData compiledData, DocumentBaseAdapter ownerDocument, Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider)
        {
            CompiledData = compiledData;
            SheetSymbolAdaptersCollector = new SheetSymbolAdaptersCollector(projectAdapter, compiledData, documentsProvider);
            HarnessConnectorAdaptersCollector = new HarnessConnectorAdaptersCollector(compiledData, documentsProvider);
            ComponentAdaptersCollector = new ComponentAdaptersCollector(projectAdapter, compiledData, ownerDocument, documentsProvider);
            NetItemAdaptersCollector = new NetItemAdaptersCollector(projectAdapter, compiledData, ownerDocument, documentsProvider);
            NetAdaptersCollector = new NetAdaptersCollector(projectAdapter, compiledData, ownerDocument, documentsProvider);
            BlanketAdaptersCollector = new BlanketAdaptersCollector(compiledData, documentsProvider);
        }

        public void Build()
        {
            // Sheet symbols and harness connectors go first because the net item collector takes
            // their adapters.
            SheetSymbolAdaptersCollector.CollectSheetSymbolAdapters();
            HarnessConnectorAdaptersCollector.CollectHarnessConnectorAdapters();
            
            // Components must be collected before nets, which consume their pin adapters.
            ComponentAdaptersCollector.CollectComponentAdapters(CompiledData.GetParts().Values);
            NetItemAdaptersCollector.CollectNetItemAdapters(SheetSymbolAdaptersCollector.GetSheetSymbolAdapters(), HarnessConnectorAdaptersCollector.GetHarnessConnectorAdapters());
            // Nets need both the current and the removed net item adapters, so net items must
            // already be collected.
            NetAdaptersCollector.CollectNetAdapters(ComponentAdaptersCollector.GetPinAdapters(),
                                                    NetItemAdaptersCollector.GetNetItemAdapters(),
                                                    NetItemAdaptersCollector.GetRemovedNetItemAdapters());
            // Blankets come last of the collectors because they need connection lines from nets
            // and the blanket-to-net-item maps from both the component and net item collectors.
            BlanketAdaptersCollector.CollectBlanketAdapters(SheetSymbolAdaptersCollector.GetSheetSymbolAdapters(),
                                                            NetAdaptersCollector.GetConnectionHIdToLines(),
                                                            ComponentAdaptersCollector.GetBlanketHIdToNetItems(),
                                                            NetItemAdaptersCollector.GetBlanketHIdToNetItems());

            // Runs after every collector that reads net item adapters has finished.
            NetItemAdaptersCollector.RemoveNetItemAdaptersFromBusSignals();
        }
    }
}
