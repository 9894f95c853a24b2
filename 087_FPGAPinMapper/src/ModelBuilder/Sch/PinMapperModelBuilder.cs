/*
 * Builds a PinMapperModel from the schematic project that owns the current graphical view.
 * BuildModel compiles the project when needed, holds a read lock on the unified data model, and
 * walks every component of the flattened document. A component is loaded only if one of its parts
 * has an FPGA pin-info implementation, or if it is under the last cursor click or in the sheet
 * selection. A loaded component gets all its numbered parts, its pins with their nets, placed and
 * selected flags, and its PCB library footprints. Project and UnifiedDataModel are resolved lazily
 * and cached for later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.Controls.Wpf;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Helpers.Sch;
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.Model;
using Rt_PinInfo.Interfaces;
using Rt_Schematic;
using RT_Library;
using RT_Workspace;
using rt_basic;
using SCHInterfaces;

namespace FPGA.PinMapper.ModelBuilder.Sch
{
    internal class PinMapperModelBuilder : PinMapperModelBuilderBase
    {
        private readonly ISCH_GraphicalViewInterface schViewInterface;
        private readonly StringBuilder parameters;

        /// <summary>
        /// Filled on first access through Project and reused afterwards.
        /// </summary>
        private IProject project;
        /// <summary>
        /// Filled on first access through UnifiedDataModel and reused afterwards.
        /// </summary>
        private Rt_UnifiedDataModel.IUnifiedDataModel unifiedDataModel;


        internal PinMapperModelBuilder(ISCH_GraphicalViewInterface schViewInterface, StringBuilder parameters)
        {
            this.schViewInterface = schViewInterface;
            this.parameters = parameters;
        }


        private RT_ClientServerInterface.IServerDocument GetServerDocument()
        {
            return schViewInterface.GetOwnerDocument();
        }

        private IProject Project
        {
            get
            {
                // A null lookup result is not cached, so the lookup is tried again on the next
                // access.
                if (project == null) project = EdpHelper.GetProject(GetServerDocument());
                return project;
            }
        }

        private Rt_UnifiedDataModel.IUnifiedDataModel UnifiedDataModel
        {
            get
            {
                if (unifiedDataModel == null)
                {
                    // All logical documents are loaded before the data model is taken from the
                    // project. If Project is null, both calls are skipped and the field stays
                    // null.
                    Project?.DM_LoadAllLogicalDocuments();
                    unifiedDataModel = Project?.DM_DataModel();
                }
                return unifiedDataModel;
            }
        }

        /// <summary>
        /// Returns the schematic components hit at the last cursor click position. Only when
        /// nothing is hit does it fall back to the sheet's current selection. It returns an empty
        /// list when the owner document is not a schematic document or has no sheet.
        /// </summary>
        private ICollection<Rt_Schematic.ISch_Component> GetSelectedSchComponents()
        {
            var result = new List<Rt_Schematic.ISch_Component>();

            var activeDoc = GetServerDocument() as ISCH_DocumentInterface;
            if (activeDoc == null)
            {
                return result;
            }
            var schSheetWrapped = activeDoc.GetISchSheetWrapped();
            if (schSheetWrapped == null)
            {
                return result;
            }

            var cursorClickPosition = new TLocation
            {
                X = schViewInterface.GetState_CursorClickPositionX(),
                Y = schViewInterface.GetState_CursorClickPositionY()
            };

            var schSheet = schSheetWrapped as Rt_Schematic.ISch_Sheet;

            var hitTest = schSheet.CreateHitTest(THitTestMode.eHitTest_AllObjects, cursorClickPosition);

            int num = hitTest.GetState_HitTestCount();
            for (int index = 0; index < num; index++)
            {
                // Hit objects that are not components cast to null and are left out.
                CollectionHelper.AddIfNotNull(result, hitTest.GetState_HitObject(index) as Rt_Schematic.ISch_Component);
            }
            // Components under the click take priority, so the selection is ignored whenever the
            // click hit at least one component.
            if (result.Count > 0)
            {
                return result;
            }

            var selectedObjects = schSheetWrapped.GetState_SelectedObjects();

            num = selectedObjects.Count();
            for (int index = 0; index < num; index++)
            {
                var graphicalObject = selectedObjects.At(index);
                CollectionHelper.AddIfNotNull(result, graphicalObject as Rt_Schematic.ISch_Component);
            }

            return result;
        }

        private HashSet<string> GetSelectedSchComponentHandles()
        {
            // Handles are collected into a set so lookups are fast and repeated components count
            // once. NeedToLoadComponent and SetSelectedParts both read this set.
            var result = new HashSet<string>(GetSelectedSchComponents().Select(sch_component => sch_component.GetState_Handle()));
            return result;
        }

        private void SetSelectedParts(Model.Component component, HashSet<string> selectedSchComponentHandles)
        {
            foreach (var part in component.Parts)
            {
                // A part whose handle is empty, as unplaced parts keep it, is never marked
                // selected.
                part.Selected = !string.IsNullOrEmpty(part.Handle) && selectedSchComponentHandles.Contains(part.Handle);
            }
        }

        private Model.NetLabel LoadNetLabel(INetItem dm_netLabel)
        {
            return new Model.NetLabel
            {
                Handle = dm_netLabel.DM_SchHandle(),
                Text = dm_netLabel.DM_NetLabelText(),
                SubNetIndex = dm_netLabel.DM_NetIndex_SubNet()
            };
        }

        /// <summary>
        /// Returns null when the pin has no net, or when the net name is empty; in the empty-name
        /// case a warning names netReferInfo. When the model already holds a net with this name,
        /// that net is returned, so pins on the same net share one object.
        /// </summary>
        private Model.Net LoadNet(INet dm_net, string netReferInfo, PinMapperModel model)
        {
            if (dm_net == null) return null;
            var netName = dm_net.DM_NetName();
            if (string.IsNullOrEmpty(netName))
            {
                Messages.NetNameIsEmptyWarn(netReferInfo);
                return null;
            }

            Model.Net net = model.FindNetByName(netName);
            if (net != null) return net;

            var allNetPinCount = dm_net.DM_PinCount();
            var netLabelCount = dm_net.DM_NetLabelCount();

            net = new Model.Net
            {
                Name = netName,
                Handle = dm_net.DM_SchHandle(),
                AllPinCount = allNetPinCount
            };

            // Each net label is copied with its schematic handle, text and subnet index.
            for (int i = 0; i < netLabelCount; i++)
            {
                var dm_netLabel = dm_net.DM_NetLabels(i);
                net.AddNetLabel(LoadNetLabel(dm_netLabel));
            }

            return net;
        }

        /// <summary>
        /// Attaches each pin to the part whose id matches the pin's part id. It relies on
        /// AddAllPartsToComponent having created the parts first.
        /// </summary>
        private void LoadPins(Model.Component component, IComponent dm_component, PinMapperModel model)
        {
            foreach (var dm_pin in EdpHelper.GetPins(dm_component))
            {
                var partId = dm_pin.DM_PartID();

                var part = component.GetPart(partId);

                var pin = new Model.Pin
                {
                    Name = dm_pin.DM_PinNumber(),
                    DisplayName = dm_pin.DM_PinName(),
                    FullName = dm_pin.DM_FullPinName(),
                    Handle = dm_pin.DM_SchHandle(),
                    Electrical = dm_pin.DM_Electrical(),
                    ElectricalString = dm_pin.DM_ElectricalString(),
                    SubNetIndex = dm_pin.DM_NetIndex_SubNet()
                };

                var dm_net = dm_pin.DM_OwnerNetLogical();
                // The pin's full name goes into the warning text, so an empty net name can be
                // traced to its pin.
                pin.Net = LoadNet(dm_net, "Pin " + pin.FullName, model);

                part.AddPin(pin);
            }
        }

        /// <summary>
        /// Copies the footprint's id, model name, description and current flag. The library
        /// identifier is read only from the first datafile link. Name-based kinds use the link's
        /// library identifier, and the full-path kind uses its location. Any other kind, or no link
        /// at all, leaves it null.
        /// </summary>
        private FootprintInfo CreateFootprint(Rt_Schematic.ISch_Implementation sch_footprint)
        {
            var result = new FootprintInfo();
            result.UniqueId = sch_footprint.GetState_UniqueId();
            result.Name = sch_footprint.GetState_ModelName();
            result.Description = sch_footprint.GetState_Description();
            result.IsCurrent = sch_footprint.GetState_IsCurrent();

            var sch_datafileLink = sch_footprint.GetState_DatafileLinkCount() > 0
                ? sch_footprint.GetState_SchDatafileLink(0)
                : null;

            result.LibIdentifierKind = sch_datafileLink?.GetState_LibIdentifierKind();
            result.LibraryIdentifier = null;
            switch (result.LibIdentifierKind)
            {
                case TLibIdentifierKind.eLibIdentifierKind_NameNoType:
                case TLibIdentifierKind.eLibIdentifierKind_NameWithType:
                    result.LibraryIdentifier = sch_datafileLink.GetState_LibraryIdentifier();
                    break;
                case TLibIdentifierKind.eLibIdentifierKind_FullPath:
                    result.LibraryIdentifier = sch_datafileLink.GetState_Location();
                    break;
            }

            return result;
        }

        private void LoadFootprints(Model.Component component, Rt_Schematic.ISch_Component sch_component)
        {
            // Only implementations of kind "PCBLIB" are collected as footprints.
            var sch_footprints = sch_component.GetImplementations("PCBLIB");
            foreach (var sch_footprint in sch_footprints)
            {
                component.AddFootprint(CreateFootprint(sch_footprint));
            }
        }

        /// <summary>
        /// Each data-model part is marked placed and gets its schematic handle, which
        /// SetSelectedParts reads later. Its pin-info implementation is attached when one was
        /// found. Parts that do not appear in dm_parts stay unplaced with no handle.
        /// </summary>
        private void SetPlacedPartsAndImplementations(Model.Component component,
            (IPart dm_part, Implementation implementation)[] dm_parts)
        {
            foreach (var x in dm_parts)
            {
                var dm_part = x.dm_part;
                var implementation = x.implementation;
                var partId = dm_part.DM_PartID();
                var part = component.GetPart(partId);
                part.Placed = true;
                part.Handle = dm_part.DM_SchHandle();
                if (implementation != null)
                {
                    part.AddImplementation(implementation);
                }
            }
        }

        private void AddAllPartsToComponent(Model.Component component, Rt_Schematic.ISch_Component sch_component)
        {
            // Part ids run from 1 to the count, excluding part 0. For example, a count of 4
            // creates parts 1, 2, 3 and 4, each with its full designator.
            int partCount = sch_component.GetState_PartCountNoPart0();
            for (int i = 1; i <= partCount; i++)
            {
                var part = new Model.Part
                {
                    PartId = i,
                    Designator = sch_component.FullPartDesignator(i),
                };
                component.AddPart(part);
            }
        }

        private bool NeedToLoadComponent((RT_Workspace.IPart dm_part, Implementation implementation)[] dm_componentParts,
            HashSet<string> selectedSchComponentHandles)
        {
            // at least one part has an implementation
            if (dm_componentParts.Any(x => x.implementation != null))
                return true;
            // at least one part is selected
            if (dm_componentParts.Any(x => selectedSchComponentHandles.Contains(x.dm_part.DM_SchHandle())))
                return true;

            // A component with neither an implementation nor a selected part is skipped entirely.
            return false;
        }

        private Rt_PinInfo.Interfaces.IComponentInfo FindComponentInfo((IPart dm_part, Implementation implementation)[] dm_parts)
        {
            // The query is lazy, so pin-info documents are opened one part at a time in part
            // order. It stops at the first document that holds at least one component info. Parts
            // without a datafile path are skipped.
            var validPinInfoDocument = dm_parts
                .Select(x => x.implementation?.DatafileAbsolutePath)
                .Where(location => !string.IsNullOrEmpty(location))
                .Select(location => FpgaPinMapperHelper.GetPinInfoDocument(location))
                .FirstOrDefault(doc => doc != null && doc.GetComponentInfoCount() > 0);
            if (validPinInfoDocument == null) return null;

 
            // PinInfo document may contain more than one component info, but it is often a single one.
            return validPinInfoDocument.GetComponentInfos().FirstOrDefault();
        }

        /// <summary>
        /// Looks for the first "PinInfo" datafile whose location resolves to an existing file, and
        /// stores that absolute path. A relative location is resolved against the path of the
        /// owning schematic document. If no datafile qualifies, DatafileAbsolutePath stays unset.
        /// </summary>
        private Implementation LoadImplementation(RT_Workspace.IComponentImplementation dm_implementation)
        {
            var implementation = new Implementation
            {
                Handle = dm_implementation.DM_SchHandle(),
                Name = dm_implementation.DM_ModelName()
            };

            var count = dm_implementation.DM_DatafileCount();

            for (int i = 0; i < count; i++)
            {
                var kind = dm_implementation.DM_DatafileKind(i);
                if (StringHelper.SameText("PinInfo", kind))
                {
                    var location = dm_implementation.DM_DatafileLocation(i);
                    if (!string.IsNullOrEmpty(location))
                    {
                        var absolutePath = location;
                        if (!PathHelper.IsAbsolutePath(absolutePath))
                        {
                            // The schematic implementation is looked up by its handle to reach the
                            // document that owns it.
                            var sch_dm_implementation = UnifiedDataModel.GetSchObject<Rt_Schematic.ISch_Implementation>(implementation.Handle);
                            // Docs say that ISch_ModelDatafileLink.GetState_OwnerSchDocument returns null if the doc has not been saved yet
                            // But actually this function can throw an exception.
                            // Probably it is safer to use sch_dm_implementation.GetState_OwnerSchDocument.
                            var schDocPath = sch_dm_implementation.GetState_OwnerSchDocument().GetState_DocumentName();
                            // A document name with no directory gives no base for the relative
                            // location, so an error is reported and the next datafile is tried.
                            if (string.IsNullOrEmpty(Path.GetDirectoryName(schDocPath)))
                            {
                                Messages.SchDocumentMustBePreviouslySavedError();
                                continue;
                            }
                            absolutePath = PathHelper.GetAbsolutePath(schDocPath, location);
                        }
                        // A missing file does not end the search. Later "PinInfo" datafiles are
                        // still tried, and the break below stops at the first usable one.
                        if (!File.Exists(absolutePath)) continue;

                        implementation.DatafileAbsolutePath = absolutePath;
                        break;
                    }
                }
            }
            return implementation;
        }

        private Implementation GetDefaultFpgaPinInfoImplementation(IPart dm_part)
        {
            // Only implementations whose model type is "FpgaPinInfo" are considered. Among them
            // the one marked current wins, then the first; the result is null if the part has
            // none.
            var fpgaPinInfoImplementations = EdpHelper.GetImplementations(dm_part).Where(i => StringHelper.SameText("FpgaPinInfo", i.DM_ModelType())).ToArray();
            var defaultImplementation = fpgaPinInfoImplementations.FirstOrDefault(i => i.DM_IsCurrent()) ?? fpgaPinInfoImplementations.FirstOrDefault();
            if (defaultImplementation != null) return LoadImplementation(defaultImplementation);
            return null;
        }

        /// <summary>
        /// Each part is paired with its default pin-info implementation before deciding whether to
        /// load the component. The calls below run in a required order: parts are created before
        /// pins are attached, and handles are set before the selection is applied.
        /// </summary>
        private void LoadComponentIfNeeded(RT_Workspace.IComponent dm_component, PinMapperModel model, HashSet<string> selectedSchComponentHandles)
        {
            var dm_componentParts = EdpHelper.GetParts(dm_component)
                .Select(p => (dm_part: p, implementation: GetDefaultFpgaPinInfoImplementation(p)))
                .ToArray();

            if (dm_componentParts.Length == 0) return;

            if (!NeedToLoadComponent(dm_componentParts, selectedSchComponentHandles)) return;

            var dm_part = dm_componentParts[0].dm_part;
            // The schematic component is resolved through the first part. If it cannot be found,
            // the whole component is skipped.
            var sch_component = UnifiedDataModel.GetSchComponent(dm_part);
            if (sch_component == null) return;

            var component = new Model.Component(model);

            component.UniqueId = dm_component.DM_UniqueId_IComponent();
            component.Handle = dm_component.DM_SchHandle();
            component.LogicalDesignator = dm_component.DM_LogicalDesignator();
            component.PhysicalDesignator = dm_component.DM_PhysicalDesignator();
            component.Comment = dm_component.DM_Comment();

            var componentInfo = FindComponentInfo(dm_componentParts);
            var pinTable = componentInfo?.GetPinTable();
            component.PinReportFile = pinTable?.GetPinReportFile();
            // Without a pin table, the report kind falls back to eKind_Unknown.
            component.PinReportFileKind = pinTable?.GetPinReportFileKind() ?? TPinReportFileKind.eKind_Unknown;

            component.SourceLibraryName = sch_component.GetState_SourceLibraryName();
            component.LibraryIdentifier = sch_component.GetState_LibraryIdentifier();
            component.DesignItemId = sch_component.GetState_DesignItemId();
            component.VaultGUID = sch_component.GetState_VaultGUID();
            component.RevisionGUID = sch_component.GetState_RevisionGUID();

            AddAllPartsToComponent(component, sch_component);
            LoadPins(component, dm_component, model);
            SetPlacedPartsAndImplementations(component, dm_componentParts);
            SetSelectedParts(component, selectedSchComponentHandles);

            LoadFootprints(component, sch_component);

            model.AddComponent(component);
        }

        private PinMapperModel Build()
        {
            var dm_document = Project.DM_DocumentFlattened();

            // Returns null when the project has no flattened document.
            if (dm_document == null) return null;

            var model = new PinMapperModel();

            model.ProjectFullPath = Project.DM_ProjectFullPath();

            // The selection is read once and shared by every component check.
            var selectedSchComponentHandles = GetSelectedSchComponentHandles();

            var dm_components = EdpHelper.Components(dm_document);
            foreach (var dm_component in dm_components)
            {
                LoadComponentIfNeeded(dm_component, model, selectedSchComponentHandles);
            }

            return model;
        }

        /// <summary>
        /// Returns null when there is no project or no data model. Compiling first keeps the
        /// flattened document current. EndRead runs in the finally block, so the read lock is
        /// released even if Build throws. A wait cursor is shown for the duration of the build.
        /// </summary>
        internal override PinMapperModel BuildModel()
        {
            if (Project == null) return null;
            if (Project.DM_NeedsCompile())
            {
                Project.DM_Compile();
            }
            if (UnifiedDataModel == null) return null;

            UnifiedDataModel.BeginRead();
            try
            {
                using (new WaitCursor())
                {
                    return Build();
                }
            }
            finally
            {
                UnifiedDataModel.EndRead();
            }
        }
    }
}
