/*
 * Gathers net classes from the flattened document in three passes: buses, then nets, then
 * components. All passes share one list, and classes are found or created by name, ignoring case.
 * Buses give automatic classes for the whole bus or for each bus section, plus manual classes from
 * "ClassName" parameters. Nets give per-sheet classes when the document option allows, harness
 * classes from labels inferred from a harness, and manual classes. Components give a class of the
 * nets on their pins. Bus-section nets are always expanded to their sub-wires before being added,
 * and the final list is sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.ProjectContent.Project;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;
using DataProject = Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class NetClassAdaptersCollector : ObjectClassAdaptersCollector
    {
        private readonly DocumentFlattenedAdapter documentFlattenedAdapter;
        /// <summary>
        /// Read once here and used for both the project-wide flags and the per-document net class
        /// scope.
        /// </summary>
        private readonly DataProject.ProjectOptions projectOptions;

        public NetClassAdaptersCollector(DocumentFlattenedAdapter documentFlattenedAdapter)
        {
            this.documentFlattenedAdapter = documentFlattenedAdapter;
            this.projectOptions = documentFlattenedAdapter.Project.ProjectData.GetOptions();
        }

        public IReadOnlyList<NetClassAdapter> CollectNetClassAdapters()
        {
            var netClassAdapters = new List<NetClassAdapter>();

            var classGenOptions = projectOptions.ClassGenOptions;

            // The order matters only for which spelling a shared class name keeps. The first pass
            // to create a class fixes its name.
            foreach (var bus in documentFlattenedAdapter.DM_BusCount().GetObjects(documentFlattenedAdapter.DM_Buses))
            {
                CollectNetClassAdaptersFromBus(bus, netClassAdapters, classGenOptions);
            }

            foreach (var net in documentFlattenedAdapter.DM_NetCount().GetObjects(documentFlattenedAdapter.DM_Nets))
            {
                CollectNetClassAdaptersFromNet(net, netClassAdapters, classGenOptions);
            }

            foreach (var component in documentFlattenedAdapter.DM_ComponentCount().GetObjects(documentFlattenedAdapter.DM_Components))
            {
                CollectNetClassAdaptersFromComponent(component, netClassAdapters, classGenOptions);
            }

            SortObjectClassAdapters(netClassAdapters);
            return netClassAdapters;
        }

        private void CollectNetClassAdaptersFromBus(IBus bus, List<NetClassAdapter> netClassAdapters, ProjectClassGenOptions classGenOptions)
        {
            var busWireObjects = bus.DM_WireCount().GetObjects(bus.DM_Wires).ToList();
            // Returns when the bus has no wires, or when its full name is known and does not end
            // in "]". "D[0..7]" goes on, but "DATA" is skipped, including its manual ClassName
            // parameters. A null name passes, because null == false is false.
            if (busWireObjects.Count == 0 || bus.DM_FullBusName()?.EndsWith("]", StringComparison.OrdinalIgnoreCase) == false)
            {
                return;
            }

            if (classGenOptions.NetClassAutoBusEnabled)
            {
                // One class is made per bus section, named by the section's full net name. Each
                // class holds only the wires that belong to that section.
                if (classGenOptions.NetClassSeparateForBusSections)
                {
                    foreach (var subBus in bus.DM_SectionCount().GetObjects(bus.DM_Sections))
                    {
                        var subBusClassAdapter = GetOrCreateNetClassAdapter(subBus.DM_FullNetName(), netClassAdapters);
                        foreach (var busWire in busWireObjects)
                        {
                            if (UDMUtils.DoesBusWireBelongToBusSection(busWire, subBus))
                            {
                                AddNetToNetClassAdapter(busWire, subBusClassAdapter);
                            }
                        }
                    }
                }
                else
                {
                    // Without separate sections, one class named after the full bus name takes
                    // every wire of the bus.
                    var busClassAdapter = GetOrCreateNetClassAdapter(bus.DM_FullBusName(), netClassAdapters);
                    foreach (var busWire in busWireObjects)
                    {
                        AddNetToNetClassAdapter(busWire, busClassAdapter);
                    }
                }
            }

            // Manual classes from bus parameters do not depend on the automatic bus option.
            if (classGenOptions.NetClassManualEnabled)
            {
                foreach (var busParameter in bus.DM_ParameterCount().GetObjects(bus.DM_Parameters))
                {
                    CollectNetClassAdaptersFromBusParameter(busParameter, bus, netClassAdapters);
                }
            }
        }

        private void CollectNetClassAdaptersFromBusParameter(IParameter busParameter, IBus bus, List<NetClassAdapter> netClassAdapters)
        {
            // Every wire of the bus goes into every class named by the parameter. A parameter
            // other than ClassName yields no classes, so the loop does nothing.
            var busWireObjects = bus.DM_WireCount().GetObjects(bus.DM_Wires).ToList();
            var netClassAdaptersFromParameter = GetOrCreateNetClassAdaptersFromParameter(busParameter, netClassAdapters);
            foreach (var netClassAdapter in netClassAdaptersFromParameter)
            {
                foreach (var net in busWireObjects)
                {
                    AddNetToNetClassAdapter(net, netClassAdapter);
                }
            }
        }

        private void CollectNetClassAdaptersFromNet(INet net, List<NetClassAdapter> netClassAdapters, ProjectClassGenOptions classGenOptions)
        {
            // Only NetAdapter instances report their owning sheets. For any other net the sheet
            // pass is skipped, and a net on several sheets gets a list with several entries.
            var documentPhysicalAdapters = (net as NetAdapter)?.GetOwnerDocumentPhysicalAdapters()?.ToList();
            if (documentPhysicalAdapters != null)
            {
                foreach (var documentPhysicalAdapter in documentPhysicalAdapters)
                {
                    var documentPath = documentPhysicalAdapter.DM_FullPath();
                    // Documents without a path are skipped, because their options cannot be looked
                    // up.
                    if (!string.IsNullOrEmpty(documentPath))
                    {
                        var docAutoNetClassScope = projectOptions.GetOrAddDocumentOptions(documentPath, true).ClassGenerationOptions.NetClassAutoScope;
                        // && binds tighter than ||. Project scope always qualifies, but sheet-only
                        // scope qualifies only when the net lies on exactly one sheet. A net
                        // crossing two sheets that are both set to SheetOnly joins neither sheet
                        // class.
                        if (docAutoNetClassScope == TDocAutoNetClassScope.DocAutoNetClassScope_Project
                            || docAutoNetClassScope == TDocAutoNetClassScope.DocAutoNetClassScope_SheetOnly
                            && documentPhysicalAdapters.Count == 1)
                        {
                            // The class is named after the room plus "_Nets", e.g. room Power
                            // gives "Power_Nets". A net on two qualifying sheets joins both
                            // classes.
                            var sheetClassAdapter = GetOrCreateNetClassAdapter(documentPhysicalAdapter.DM_PhysicalRoomName() + "_Nets", netClassAdapters);
                            AddNetToNetClassAdapter(net, sheetClassAdapter);
                        }
                    }
                }
            }

            if (classGenOptions.NetClassAutoNamedHarnessEnabled)
            {
                foreach (var netItem in net.DM_NetLabelCount().GetObjects(net.DM_NetLabels))
                {
                    // Only labels inferred from a harness count, and the label text becomes the
                    // class name.
                    if (netItem.DM_IsInferredFromHarness())
                    {
                        var harnessClassAdapter = GetOrCreateNetClassAdapter(netItem.DM_NetLabelText(), netClassAdapters);
                        AddNetToNetClassAdapter(net, harnessClassAdapter);
                    }
                }
            }

            if (classGenOptions.NetClassManualEnabled)
            {
                foreach (var netParameter in net.DM_ParameterCount().GetObjects(net.DM_Parameters))
                {
                    CollectNetClassAdaptersFromNetParameter(netParameter, net, netClassAdapters);
                }
            }
        }

        private void CollectNetClassAdaptersFromNetParameter(IParameter netParameter, INet net, List<NetClassAdapter> netClassAdapters)
        {
            var netClassAdaptersFromParameter = GetOrCreateNetClassAdaptersFromParameter(netParameter, netClassAdapters);
            foreach (var netClassAdapter in netClassAdaptersFromParameter)
            {
                AddNetToNetClassAdapter(net, netClassAdapter);
            }
        }

        /// <summary>
        /// This is a lazy iterator, so classes are created only as the caller enumerates. Each
        /// class is created before its nets are added.
        /// </summary>
        private IEnumerable<NetClassAdapter> GetOrCreateNetClassAdaptersFromParameter(IParameter parameter, List<NetClassAdapter> netClassAdapters)
        {
            if (!string.Equals("ClassName", parameter.DM_Name(), StringComparison.OrdinalIgnoreCase))
            {
                yield break;
            }

            foreach (var className in CreateClassNameList(parameter.DM_Value()))
            {
                yield return GetOrCreateNetClassAdapter(className, netClassAdapters);
            }
        }

        private void CollectNetClassAdaptersFromComponent(IComponent component, List<NetClassAdapter> netClassAdapters, ProjectClassGenOptions classGenOptions)
        {
            if (classGenOptions.NetClassAutoCompEnabled)
            {
                // The class is named after the designator, e.g. "U1_Nets". It is created even when
                // no pin adds a net, so a component with only inferred pins gives an empty class.
                var netClassAdapter = GetOrCreateNetClassAdapter(component.DM_PhysicalDesignator() + "_Nets", netClassAdapters);
                foreach (var pin in component.DM_PinCount().GetObjects(component.DM_Pins))
                {
                    if (!pin.DM_IsInferredObject())
                    {
                        // A pin's net may be null; AddNetToNetClassAdapter ignores null.
                        AddNetToNetClassAdapter(pin.DM_OwnerNetPhysical(), netClassAdapter);
                    }
                }
            }
        }

        private NetClassAdapter GetOrCreateNetClassAdapter(string netClassName, List<NetClassAdapter> netClassAdapters)
        {
            // Lookup ignores case, and a class with a null name never matches. The first spelling
            // seen is the one that is kept.
            var netClassAdapter = netClassAdapters.Find(netClass => netClass.DM_Name()?.Equals(netClassName, StringComparison.OrdinalIgnoreCase) ?? false);
            if (netClassAdapter == null)
            {
                netClassAdapter = new NetClassAdapter(Layer3Id.Create(), netClassName, documentFlattenedAdapter);
                netClassAdapters.Add(netClassAdapter);
            }

            return netClassAdapter;
        }

        private void AddNetToNetClassAdapter(INet net, NetClassAdapter netClassAdapter)
        {
            if (net == null)
            {
                return;
            }

            // An ordinary net is added once under its full net name. The cast gives null when it
            // is not a NetAdapter.
            if (!net.DM_IsBusSection())
            {
                netClassAdapter.AddNet(net as NetAdapter, net.DM_FullNetName());
                return;
            }

            // A bus section is not added itself. Each of its sub-wires is added under its own full
            // name, so the class holds individual nets.
            foreach (var subWire in net.DM_SubWireCount().GetObjects(net.DM_SubWires))
            {
                netClassAdapter.AddNet(subWire as NetAdapter, subWire.DM_FullNetName());
            }
        }
    }
}
