using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Simulation.Common.DocumentViews.Models.Preparation;
using Melnotro.Simulation.Common.DocumentViews.Models.Verification;
using static Melnotro.Simulation.Common.DocumentViews.Models.Verification.Messenger;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Preparation;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Verification;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models.Config;

namespace Melnotro.Simulation.Common.DocumentViews.Models
{
    /// <summary>
    /// The class that updates the simulation models during the verification, preparation and analysis steps.
    /// </summary>
    public class SimulationModelUpdater
    {
        /// <summary>
        /// The netlist verification method.
        /// </summary>
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Unicode)]
        private static extern void VerifyNetlist([MarshalAs(UnmanagedType.TBStr)] string path, out IntPtr errorsPtr, out uint errorsNumber);
        
        /// <summary>
        /// The schematic document associated with the Simulation Dashboard document.
        /// </summary>
        private readonly DXP.ServerDocumentReference documentReference;

        /// <summary>
        /// The list of source documents.
        /// </summary>
        private List<RT_Workspace.IDocument> sourceDocuments;
        
        /// <summary>
        /// Gets the schematic document associated with the Simulation Dashboard document.
        /// </summary>
        public SCHInterfaces.ISchDocument SchDocument
        {
            get
            {
                SCHInterfaces.ISCH_DocumentInterface schDocumentInterface = this.documentReference.Document as SCHInterfaces.ISCH_DocumentInterface;
                // The schematic interface of the document is used first. When that yields null,
                // the lookup falls back to the global config.
                return schDocumentInterface?.GetIData() ?? GlobalConfig.GetCurrentSchDocument(this.documentReference.Document);
            }
        }
        
        /// <summary>
        /// Gets or sets a repository containing the application data.
        /// </summary>
        public IRepository Repository { get; set; }

        /// <summary>
        /// Gets or sets the updated simulation model.
        /// </summary>
        public SimulationModel SimulationModel { get; set; }

        /// <summary>
        /// Gets or sets the verification view-model containing the warning messages.
        /// </summary>
        public VerificationViewModel VerificationViewModel { get; set; }

        /// <summary>
        /// Gets or sets the advanced settings model.
        /// </summary>
        public AdvancedSettingsModel AdvancedSettings { get; set; }

        /// <summary>
        /// Gets or sets the preparation view-model containing the sources and probes lists.
        /// </summary>
        public PreparationViewModel PreparationViewModel { get; set; }

        /// <summary>
        /// Gets or sets the analysis view-model containing the analysis settings.
        /// </summary>
        public AnalysisViewModel AnalysisViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulationModelUpdater"/> class.
        /// </summary>
        /// <param name="documentReference">The schematic document associated with the Simulation Dashboard document.</param>
        public SimulationModelUpdater(DXP.ServerDocumentReference documentReference)
        {
            this.documentReference = documentReference;
            this.sourceDocuments = new List<RT_Workspace.IDocument>();
        }

        /// <summary>
        /// Updates the Verification step.
        /// </summary>
        public void UpdateVerificationStep()
        {
            // Verification needs a schematic and a model. The verification view-model is used
            // without a null check.
            if (this.SchDocument == null || this.SimulationModel == null)
            {
                return;
            }

            this.UpdateSourceDocumentList();
            this.VerifyCircuit();
        }

        /// <summary>
        /// Updates the Preparation and Analysis steps.
        /// </summary>
        public void UpdatePreparationAndAnalysisSteps()
        {
            // All four are used unguarded further down, so the update is skipped if any of them is
            // missing. AdvancedSettings is optional.
            if (this.SchDocument == null ||
                this.SimulationModel == null ||
                this.PreparationViewModel == null ||
                this.AnalysisViewModel == null)
            {
                return;
            }

            this.UpdateSourceDocumentList();
            this.UpdateSources();
            this.UpdateProbes();
            this.UpdateAnalyzesSourcesAndNets();
            this.UpdateParameters();
        }
        
        /// <summary>
        /// Updates the list of the available parameters for the Primary sweep parameter in the Advanced Settings.
        /// </summary>
        /// <param name="settings">The advanced settings.</param>
        public void UpdateParametricSweepList(AdvancedSettingsModel settings)
        {
            List<string> componentList = this.GetSortedComponentList();
            this.UpdateAdvancedSettingsParameters(settings, componentList);
        }

        /// <summary>
        /// Updates the display values of probes.
        /// </summary>
        public void UpdateProbeDisplayValues()
        {
            this.UpdateProbes();
        }

        /// <summary>
        /// Updates the list of the source documents.
        /// </summary>
        private void UpdateSourceDocumentList()
        {
            // Every step reads sourceDocuments, so this list must be rebuilt before sources,
            // probes, nets or components are gathered.
            this.sourceDocuments.Clear();
            RT_Workspace.IDocument currentSchematicDocument = DataRepository.GetCurrentSchematicDocument(this.documentReference);
            if (currentSchematicDocument != null)
            {
                this.sourceDocuments.Add(currentSchematicDocument);
            }

            // Sibling documents are added only in Project mode; otherwise just the current
            // schematic is used. GetSiblings is called even if the current schematic was not
            // found.
            if (this.SimulationModel.CurrentDataSource == DataSource.Project)
            {
                foreach (var siblingDocument in DataRepository.GetSiblings(currentSchematicDocument))
                {
                    this.sourceDocuments.Add(siblingDocument);
                }
            }

            RT_Workspace.IWorkspace workspaceInterface = DXP.GlobalVars.DXPWorkSpace as RT_Workspace.IWorkspace;
            // A schematic in the free-documents project is compiled here, so that its components
            // and nets can be read by the later steps. The null check keeps two null sides of the
            // comparison from counting as a match.
            if (currentSchematicDocument?.DM_Project() == workspaceInterface?.DM_FreeDocumentsProject() && currentSchematicDocument != null)
            {
                currentSchematicDocument.DM_Compile();
            }      
        }

        /// <summary>
        /// Verifies the circuit.
        /// </summary>
        private void VerifyCircuit()
        {
            VerificationModel verificationModel = this.SimulationModel.VerificationStep;

            verificationModel.ElectricalWarnings.Clear();
            this.VerificationViewModel.ElectricalCheckWarnings.Clear();

            verificationModel.ComponentWarnings.Clear();
            this.VerificationViewModel.ComponentCheckWarnings.Clear();

            // The project comes from the first source document, which is always the current
            // schematic when one exists. Free documents are skipped, because the data-model lookup
            // runs only for components of a real project.
            RT_Workspace.IProject project = this.sourceDocuments.FirstOrDefault()?.DM_Project();
            if (project != null && project != (DXP.GlobalVars.DXPWorkSpace as RT_Workspace.IWorkspace)?.DM_FreeDocumentsProject())
            {
                Rt_UnifiedDataModel.IUnifiedDataModel dataModel = project.DM_DataModel();
                foreach (RT_Workspace.IComponent component in this.GetComponents())
                {
                    int implementationCount = component.DM_ImplementationCount();
                    for (int i = 0; i < implementationCount; i++)
                    {
                        RT_Workspace.IComponentImplementation implementation = component.DM_Implementations(i);
                        object dataModelImplementation;
                        // Only SIM implementations that have at least one data file and resolve in
                        // the project data model are sent to the helper cache. This runs before
                        // the netlist is generated.
                        if (implementation?.DM_ModelType() == "SIM" &&
                            implementation.DM_DatafileCount() > 0 &&
                            dataModel.SupportsInterface(implementation.DM_SchHandle(), out dataModelImplementation))
                        {
                            ExternalDllsHelper.UpdateCache(dataModelImplementation as Rt_Schematic.ISch_Implementation);
                        }
                    }
                }
            }
            
            // GenerateNetlist and VerifyNetlist run on every verification pass, even when the
            // steps above found nothing.
            string netlistPath = this.GenerateNetlist();
            var errors = this.GetNetlistErrors(netlistPath);
            foreach (var dictionaryItem in errors)
            {
                MessageGroup group = dictionaryItem.Key;
                switch (group)
                {
                    case MessageGroup.DuplicateDesignators:
                        this.AddElectricalCheckWarning(ElectricalCheckType.DuplicateDesignators, dictionaryItem.Value);
                        break;
                    case MessageGroup.NoReferenceNode:
                        this.AddElectricalCheckWarning(ElectricalCheckType.NoReferenceNode, dictionaryItem.Value);
                        break;
                    case MessageGroup.GlobalParamErrors:
                        // The text is rewritten once here. The same message objects then go to
                        // both the electrical and the component lists, where
                        // AddComponentCheckWarnings may add a "Model" prefix as well.
                        foreach (var message in dictionaryItem.Value)
                        {
                            message.Text = "Parameter " + message.ParamName + ": " + message.Text;
                        }

                        this.AddElectricalCheckWarning(ElectricalCheckType.GlobalParamErrors, dictionaryItem.Value);
                        this.AddComponentCheckWarnings(ComponentCheckType.ModelSyntaxErrors, dictionaryItem.Value);
                        break;
                    case MessageGroup.UnsupportedModels:
                        this.AddComponentCheckWarnings(ComponentCheckType.UnsupportedModels, dictionaryItem.Value);
                        break;
                    case MessageGroup.ModelSyntaxErrors:
                        this.AddComponentCheckWarnings(ComponentCheckType.ModelSyntaxErrors, dictionaryItem.Value);
                        break;
                    case MessageGroup.ComponentPinMappingErrors:
                        this.AddComponentCheckWarnings(ComponentCheckType.ComponentPinMappingErrors, dictionaryItem.Value);
                        break;
                }
            }

            List<RT_Workspace.IComponent> missingModelsList = new List<RT_Workspace.IComponent>();
            var componentsWithoutModels = this.GetComponentsWithoutModels();
            foreach (RT_Workspace.IComponent component in componentsWithoutModels)
            {
                string component1 = component.DM_FullPhysicalDesignator();
                string component2 = component.DM_Comment();
                Message message = new Message(component1, component2, string.Empty, string.Empty, "No model");
                this.AddSingleComponentCheckWarning(ComponentCheckType.MissingModels, new Messages() { message });
                // Only designators starting with R, L or C, ignoring case, are queued for
                // automatic model assignment. Every component without a model still gets a "No
                // model" warning.
                if (component1.StartsWith("R", StringComparison.OrdinalIgnoreCase) ||
                    component1.StartsWith("L", StringComparison.OrdinalIgnoreCase) ||
                    component1.StartsWith("C", StringComparison.OrdinalIgnoreCase))
                {
                    missingModelsList.Add(component);
                }
            }

            this.Repository.SetNeedToAutoAssignModels(missingModelsList);

            this.VerificationViewModel.UpdateStatus();
        }

        /// <summary>
        /// Adds an electrical wanring to the list in the simulation model and the view-model.
        /// </summary>
        /// <param name="checkType">The type of the check which has generated the warning.</param>
        /// <param name="messages">The messages generated by the check.</param>
        private void AddElectricalCheckWarning(ElectricalCheckType checkType, Messages messages)
        {
            ElectricalCheckWarning warning = new ElectricalCheckWarning(this.SchDocument, checkType, messages);
            this.SimulationModel.VerificationStep.ElectricalWarnings.Add(warning);
            ElectricalCheckWarningViewModel warningViewModel = new ElectricalCheckWarningViewModel(warning);
            this.VerificationViewModel.ElectricalCheckWarnings.Add(warningViewModel);
        }

        /// <summary>
        /// Adds a warning for a component to the list in the simulation model and the view-model.
        /// </summary>
        /// <param name="checkType">The type of the check which has generated the warning.</param>
        /// <param name="messages">The messages generated by the check.</param>
        private void AddSingleComponentCheckWarning(ComponentCheckType checkType, Messages messages)
        {
            ComponentCheckWarning warning = new ComponentCheckWarning(this.SchDocument, checkType, messages);
            this.SimulationModel.VerificationStep.ComponentWarnings.Add(warning);
            ComponentCheckWarningViewModel warningViewModel = new ComponentCheckWarningViewModel(warning);
            this.VerificationViewModel.ComponentCheckWarnings.Add(warningViewModel);
        }

        /// <summary>
        /// Adds a component warning to the list in the simulation model and the view-model. This method divides the list of mesages by components.
        /// </summary>
        /// <param name="checkType">The type of the check which has generated the warning.</param>
        /// <param name="messages">The messages generated by the check.</param>
        private void AddComponentCheckWarnings(ComponentCheckType checkType, Messages messages)
        {
            Dictionary<string, Messages> dictionary = new Dictionary<string, Messages>();
            foreach (var message in messages)
            {
                // Messages that name a model are given the designator of the component that uses
                // that model, and their text is prefixed with the model name. Each message object
                // is changed in place.
                if (!string.IsNullOrEmpty(message.ModelName))
                {
                    message.ElemName = this.GetComponentNameByModelName(message.ModelName);
                    message.Text = "Model " + message.ModelName + ": " + message.Text;
                }

                // Messages with no element name after that step are dropped and produce no
                // warning.
                if (!string.IsNullOrEmpty(message.ElemName))
                {
                    if (!dictionary.ContainsKey(message.ElemName))
                    {
                        dictionary.Add(message.ElemName, new Messages());
                    }

                    dictionary[message.ElemName].Add(message);
                }
            }
            
            // Each component gets one warning that holds all of its messages. Dictionary order is
            // used, so the warnings are not sorted by designator.
            foreach (var dictionaryItem in dictionary)
            {
                this.AddSingleComponentCheckWarning(checkType, dictionaryItem.Value);
            }
        }

        /// <summary>
        /// Gets a component name by a model name.
        /// </summary>
        /// <param name="modelName">The model name.</param>
        /// <returns>The component name.</returns>
        private string GetComponentNameByModelName(string modelName)
        {
            if (string.IsNullOrEmpty(modelName))
            {
                return string.Empty;
            }

            string prefix = "GENERATED_MODEL_";
            if (modelName.StartsWith(prefix))
            {
                // Removes the prefix plus one more character, so "GENERATED_MODEL_xR1" yields
                // "R1". The remainder is taken as the designator without checking it against the
                // components.
                return modelName.Remove(0, prefix.Length + 1);
            }

            // Looks through every implementation of every component, not only the current SIM one.
            // The first designator whose model name matches, ignoring case, is returned.
            foreach (RT_Workspace.IComponent component in this.GetComponents())
            {
                int implementationCount = component.DM_ImplementationCount();
                for (int i = 0; i < implementationCount; i++)
                {
                    RT_Workspace.IComponentImplementation implementation = component.DM_Implementations(i);
                    if (string.Equals(implementation?.DM_ModelName(), modelName, StringComparison.OrdinalIgnoreCase))
                    {
                        return component.DM_FullPhysicalDesignator();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Updates the list of the simulation sources.
        /// </summary>
        private void UpdateSources()
        {
            Rt_UnifiedDataModel.IUnifiedDataModel projectDataModel = (DXP.GlobalVars.DXPWorkSpace as RT_Workspace.IWorkspace)?.DM_FocusedProject()?.DM_DataModel();

            this.SimulationModel.PreparationStep.SimulationSources.Clear();
            this.PreparationViewModel.SimulationSources.Clear();
            foreach (RT_Workspace.IComponent component in this.GetSources())
            {
                SimulationSource source = new SimulationSource(component);
                this.SimulationModel.PreparationStep.SimulationSources.Add(source);

                SimulationSourceViewModel sourceViewModel = new SimulationSourceViewModel(source, this.Repository);
                this.PreparationViewModel.SimulationSources.Add(sourceViewModel);

                // Dimming is applied only to loaded documents through the focused project's data
                // model. Unused sources are dimmed and used ones are shown normally.
                if (component.DM_OwnerDocument().DM_DocumentIsLoaded() && projectDataModel != null)
                {
                    object dataModelSchComponent;
                    projectDataModel.SupportsInterface(component.DM_SchHandle(), out dataModelSchComponent);
                    (dataModelSchComponent as SCHInterfaces.ISchComponent)?.SetState_Dimmed(!source.Used);
                }
            }
            
            // A single redraw after the loop picks up all the dimming changes.
            this.SchDocument.GraphicallyInvalidate();

            this.PreparationViewModel.UpdateStatus();
        }

        /// <summary>
        /// Updates the list of the required node probes.
        /// </summary>
        private void UpdateProbes()
        {
            Rt_UnifiedDataModel.IUnifiedDataModel projectDataModel = (DXP.GlobalVars.DXPWorkSpace as RT_Workspace.IWorkspace)?.DM_FocusedProject()?.DM_DataModel();

            this.SimulationModel.PreparationStep.Probes.Clear();
            foreach (var netItem in this.GetProbes())
            {
                ProbeSource probe = new ProbeSource(netItem);
                this.SimulationModel.PreparationStep.Probes.Add(probe);
                // The display value is looked up by generated name each time, so this method also
                // serves as the probe value refresh.
                probe.Value = this.Repository.GetProbeDisplayValue(probe.GeneratedName);

                if (netItem.DM_OwnerDocument().DM_DocumentIsLoaded() && projectDataModel != null)
                {
                    object dataModelProbe;
                    projectDataModel.SupportsInterface(netItem.DM_SchHandle(), out dataModelProbe);
                    (dataModelProbe as SCHInterfaces.IProbe)?.SetState_Dimmed(!probe.Used);
                }
            }

            this.SchDocument.GraphicallyInvalidate();

            // The view-model list is rebuilt only after the model list is complete, because Create
            // receives the whole preparation step.
            this.PreparationViewModel.Probes.Clear();
            foreach (var probe in this.SimulationModel.PreparationStep.Probes)
            {
                // Create may return null, and such probes are kept in the model but left out of
                // the view-model list.
                ProbeViewModel probeViewModel = ProbeViewModel.Create(probe, this.SimulationModel.PreparationStep, this.Repository);
                if (probeViewModel != null)
                {
                    this.PreparationViewModel.Probes.Add(probeViewModel);
                }
            }
        }

        /// <summary>
        /// Updates the lists of the analysis sources and required nets.
        /// </summary>
        private void UpdateAnalyzesSourcesAndNets()
        {
            List<string> sourceList = this.GetSortedSourceList();
            this.UpdateAnalyzesSources(sourceList);

            List<string> nodeList = this.GetSortedNodeList();
            this.UpdateAnalyzesNodes(nodeList);
        }

        /// <summary>
        /// Updates the lists of the parameters.
        /// </summary>
        private void UpdateParameters()
        {
            List<string> sourceList = this.GetSortedSourceList();
            this.UpdateDcSweepParameters(sourceList);

            if (this.AdvancedSettings != null)
            {
                this.UpdateParametricSweepList(this.AdvancedSettings);
            }
        }

        /// <summary>
        /// Gets a sorted list of sources.
        /// </summary>
        /// <returns>The list of sources.</returns>
        private List<string> GetSortedSourceList()
        {
            List<string> list = new List<string>();
            foreach (RT_Workspace.IComponent component in this.GetSources())
            {
                // A null component would add a null entry to the list, and List.Sort places null
                // entries first.
                string designator = component?.DM_FullPhysicalDesignator();
                list.Add(designator);
            }

            list.Sort();
            return list;
        }

        /// <summary>
        /// Gets a sorted list of probes.
        /// </summary>
        /// <returns>The list of probes.</returns>
        private List<string> GetSortedNodeList()
        {
            List<string> list = new List<string>();
            foreach (RT_Workspace.INet net in this.GetNets())
            {
                string name = net.DM_FullNetName();
                list.Add(name);
            }

            list.Sort();
            return list;
        }

        /// <summary>
        /// Gets a sorted list of components.
        /// </summary>
        /// <returns>The list of components.</returns>
        private List<string> GetSortedComponentList()
        {
            List<string> list = new List<string>();
            foreach (RT_Workspace.IComponent component in this.GetComponents())
            {
                string designator = component.DM_FullPhysicalDesignator();
                list.Add(designator);
            }

            list.Sort();
            return list;
        }

        /// <summary>
        /// Updates the list of the DC sweep parameters.
        /// </summary>
        /// <param name="list">The list of available parameters.</param>
        private void UpdateDcSweepParameters(List<string> list)
        {
            // "Temp" is always offered first, ahead of the sorted source designators. This changes
            // the caller's list.
            list.Insert(0, "Temp");
            DCSweep dcSweepSetup = this.SimulationModel.AnalysisSetupStep.DcSweep;
            dcSweepSetup.AvailableParameters.Clear();
            dcSweepSetup.AvailableParameters.AddRange(list);
            // The model and view-model parameter lists are walked by the same index, so they must
            // stay the same length and in the same order. When an item is removed from both, i is
            // stepped back so that the next item is not skipped.
            for (int i = 0; i < dcSweepSetup.Parameters.Count; i++)
            {
                DCSweepParameter parameterModel = dcSweepSetup.Parameters[i];
                DCSweepParameterViewModel parameterViewModel = this.AnalysisViewModel.DcSweepSimulation.Parameters[i];
                if (!list.Contains(parameterModel.Name))
                {
                    this.AnalysisViewModel.DcSweepSimulation.Parameters.Remove(parameterViewModel);
                    dcSweepSetup.Parameters.Remove(parameterModel);
                    i--;
                }
                else
                {
                    // Change events are held back during the swap, so that bindings see one update
                    // instead of a clear followed by many adds.
                    using (parameterViewModel.AvailableParameters.DeclareSuppressChangeEventsBlock())
                    {
                        parameterViewModel.AvailableParameters.Clear();
                        parameterViewModel.AvailableParameters.AddRange(list);
                    }
                }
            }

            // At least one DC sweep parameter is always left. When all have been removed, a new
            // one is added through the view-model command.
            if (dcSweepSetup.Parameters.Count < 1)
            {
                this.AnalysisViewModel?.DcSweepSimulation.AddParameterCommand.Execute(null);
            }
        }

        /// <summary>
        /// Updates the list of the advanced settings parameters.
        /// </summary>
        /// <param name="settings">The advanced settings.</param>
        /// <param name="list">The list of available parameters.</param>
        private void UpdateAdvancedSettingsParameters(AdvancedSettingsModel settings, List<string> list)
        {
            List<string> globalParametersList = settings.GlobalParameters.Select(x => x.Name).ToList();
            // Global parameter names are placed ahead of the sorted component designators.
            // Parameters whose names are not in this combined list are removed.
            list.InsertRange(0, globalParametersList);
            settings.AvailableParameters.Clear();
            settings.AvailableParameters.AddRange(list);
            for (int i = 0; i < settings.Parameters.Count; i++)
            {
                SweepParameter parameterModel = settings.Parameters[i];
                if (!list.Contains(parameterModel.Name))
                {
                    settings.Parameters.Remove(parameterModel);
                    i--;
                }
            }

            // As with the DC sweep, an empty parameter list gets one default entry through the
            // repository.
            if (settings.Parameters.Count < 1)
            {
                this.Repository?.AddSweepParameter(settings);
            }
        }

        /// <summary>
        /// Updates the list of the analysis sources.
        /// </summary>
        /// <param name="sourceList">The source list.</param>
        private void UpdateAnalyzesSources(List<string> sourceList)
        {
            this.UpdateAnalysisSourcesOrNodes(this.SimulationModel.AnalysisSetupStep.OperationPoint.Sources, this.AnalysisViewModel.OperationPointSimulation.Sources, sourceList);
            this.UpdateAnalysisSourcesOrNodes(this.SimulationModel.AnalysisSetupStep.AcSweep.NoiseSources, this.AnalysisViewModel.AcSweepSimulation.Sources, sourceList);
        }

        /// <summary>
        /// Updates the list of the net probes.
        /// </summary>
        /// <param name="nodeList">The node list.</param>
        private void UpdateAnalyzesNodes(List<string> nodeList)
        {
            // The GND net is shown as node "0" at the top of the list, and the rest stay sorted.
            // Only the first "GND" entry is removed.
            nodeList.Remove("GND");
            nodeList.Insert(0, "0");
            this.UpdateAnalysisSourcesOrNodes(this.SimulationModel.AnalysisSetupStep.OperationPoint.Nodes, this.AnalysisViewModel.OperationPointSimulation.Nodes, nodeList);
            this.UpdateAnalysisSourcesOrNodes(this.SimulationModel.AnalysisSetupStep.AcSweep.Nodes, this.AnalysisViewModel.AcSweepSimulation.Nodes, nodeList);
        }

        /// <summary>
        /// Updates the list of analysis sources or probes.
        /// </summary>
        /// <param name="modelList">The model list.</param>
        /// <param name="viewModelList">The view-model list.</param>
        /// <param name="list">The source or probe list.</param>
        private void UpdateAnalysisSourcesOrNodes(List<string> modelList, ObservableCollectionEx<string> viewModelList, List<string> list)
        {
            // The model list is replaced outright. Entries the user picked earlier are not kept.
            modelList.Clear();
            modelList.AddRange(list);
            using (viewModelList.DeclareSuppressChangeEventsBlock())
            {
                viewModelList.Clear();
                viewModelList.AddRange(list);
            }
        }
        
        /// <summary>
        /// Gets all sources in the source documents.
        /// </summary>
        /// <returns>The list of sources.</returns>
        private IEnumerable<RT_Workspace.IComponent> GetSources()
        {
            foreach (RT_Workspace.IDocument document in this.sourceDocuments)
            {
                foreach (RT_Workspace.IComponent component in DataRepository.GetComponents(document))
                {
                    if (this.IsSource(component))
                    {
                        yield return component;
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the component is a source.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <returns><c>true</c>, if the component is a source, otherwise - <c>false</c>.</returns>
        private bool IsSource(RT_Workspace.IComponent component)
        {
            // A component counts as a source only through its current SIM implementation. The
            // SubKind names are compared ignoring case, and "Generic Editor" counts only with a V
            // or I Spice prefix.
            RT_Workspace.IComponentImplementation implementation = component.DM_CurrentImplementation("SIM");
            string name = implementation?.DM_GetParameterByName("SubKind")?.DM_Value() ?? string.Empty;
            string prefix = implementation?.DM_GetParameterByName("Spice Prefix")?.DM_Value() ?? string.Empty;

            return name.Equals("DC Source", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("Exponential", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("Piecewise Linear", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("Pulse", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("Single-Frequency FM", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("Sinusoidal", StringComparison.OrdinalIgnoreCase) ||
                    (name.Equals("Generic Editor", StringComparison.OrdinalIgnoreCase) &&
                        ("V".Equals(prefix, StringComparison.OrdinalIgnoreCase) || "I".Equals(prefix, StringComparison.OrdinalIgnoreCase)));
        }
        
        /// <summary>
        /// Gets all probes in the source documents.
        /// </summary>
        /// <returns>The list of probes.</returns>
        private IEnumerable<RT_Workspace.INetItem> GetProbes()
        {
            RT_Workspace.IProject project = this.sourceDocuments.FirstOrDefault()?.DM_Project();
            if (project == null)
            {
                yield break;
            }

            Rt_AdvSim.ISimSupportServerModule serverModule = DXP.GlobalVars.Client.GetServerModuleByName("SIM") as Rt_AdvSim.ISimSupportServerModule;
            Rt_AdvSim.ISimProbeManager probeManager = serverModule?.GetSimProbeManager();
            if (probeManager == null)
            {
                yield break;
            }

            // The probe manager is loaded from the whole project. Probes are then filtered down to
            // those whose owner document path is one of the source documents.
            probeManager.LoadFromProject(project);
            List<string> documentNames = this.sourceDocuments.Select(x => x.DM_FullPath()).ToList();
            int probeCount = probeManager.GetProbeCount();
            for (int i = 0; i < probeCount; i++)
            {
                var probe = probeManager.GetProbe(i);
                for (int j = 0; j < probe.GetProbeSchProbeCount(); j++)
                {
                    RT_Workspace.INetItem sch_Probe = probe.GetProbeSchProbe(j);
                    if (documentNames.Contains(sch_Probe?.DM_OwnerDocumentFullPath()))
                    {
                        yield return sch_Probe;
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets all components in the source documents.
        /// </summary>
        /// <returns>The list of components.</returns>
        private IEnumerable<RT_Workspace.IComponent> GetComponents()
        {
            foreach (RT_Workspace.IDocument document in this.sourceDocuments)
            {
                foreach (RT_Workspace.IComponent component in DataRepository.GetComponents(document))
                {
                    yield return component;
                }
            }
        }

        /// <summary>
        /// Gets all components without simulation models in the source documents.
        /// </summary>
        /// <returns>The list of components.</returns>
        private IEnumerable<RT_Workspace.IComponent> GetComponentsWithoutModels()
        {
            foreach (RT_Workspace.IComponent component in this.GetComponents())
            {
                if (component.DM_CurrentImplementation("SIM") == null)
                {
                    yield return component;
                }
            }
        }

        /// <summary>
        /// Gets all nets in the source documents.
        /// </summary>
        /// <returns>The list of nets.</returns>
        private IEnumerable<RT_Workspace.INet> GetNets()
        {
            foreach (RT_Workspace.IDocument document in this.sourceDocuments)
            {
                foreach (RT_Workspace.INet net in DataRepository.GetNets(document))
                {
                    yield return net;
                }
            }
        }

        /// <summary>
        /// Generates the netlist for verification.
        /// </summary>
        /// <returns>The path of the netlist file.</returns>
        private string GenerateNetlist()
        {
            // The command string is also the buffer for the reply. The generated file path is read
            // back from its File1 entry, and the result is empty if that entry is missing.
            StringBuilder builder = new StringBuilder(
                "ObjectKind=Simulator|Kind=AdvSimNetlist|DoEditProperties=False|DoReportStatus=False|DefaultCaption=True|ReturnGeneratedDocuments=True" +
                "|SimulationDashboardConfig=Document=" + this.SchDocument?.GetState_DocumentName(),
                500);
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:GenerateReport", builder, DXP.GlobalVars.Client?.GetCurrentView());

            string netlistPath = string.Empty;
            DXP.Utils.GetParamterValue(builder.ToString(), "File1", ref netlistPath);
            return netlistPath;
        }

        /// <summary>
        /// Gets the netlist error messages grouped by their type.
        /// </summary>
        /// <param name="netlistPath">The netlist path.</param>
        /// <returns>The error messages.</returns>
        private Dictionary<MessageGroup, Messages> GetNetlistErrors(string netlistPath)
        {
            IntPtr errorsPtr;
            uint errorsNumber;
            VerifyNetlist(netlistPath, out errorsPtr, out errorsNumber);
            Dictionary<MessageGroup, Messages> errors = new Dictionary<MessageGroup, Messages>();
            // The native call returns a flat array of ANSI string pointers. A string that parses
            // as a MessageGroup name starts a new group, and every other string starts a
            // four-string record of designator, parameter name, text and hint. For example, seven
            // pointers "NoReferenceNode", "R1", "", "text", "hint", "V1", ... give one group whose
            // first message belongs to R1. The loop advances i by three extra places for each
            // record.
            if (errorsNumber != 0)
            {
                Messages messages = null;
                var errorPtrs = new IntPtr[errorsNumber];
                Marshal.Copy(errorsPtr, errorPtrs, 0, errorPtrs.Length);
                for (int i = 0; i < errorPtrs.Length; i++)
                {
                    string modelName = Marshal.PtrToStringAnsi(errorPtrs[i]);
                    MessageGroup group;
                    if (Enum.TryParse<MessageGroup>(modelName, out group))
                    {
                        // Dictionary.Add throws if the same group name appears twice in one
                        // result, so each group is expected to appear only once.
                        errors.Add(group, new Messages());
                        messages = errors[group];
                    }
                    else
                    {
                        string comment = this.GetComponentComment(modelName);
                        string paramName = Marshal.PtrToStringAnsi(errorPtrs[++i]);
                        string text = Marshal.PtrToStringAnsi(errorPtrs[++i]);
                        string hint = Marshal.PtrToStringAnsi(errorPtrs[++i]);
                        // Records that arrive before any group header have no list to go into and
                        // are dropped.
                        messages?.Add(new Message(modelName, comment, paramName, text, hint));
                    }
                }
            }

            return errors;
        }

        /// <summary>
        /// Gets the component comment by the component name.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        /// <returns>The component comment.</returns>
        private string GetComponentComment(string componentName)
        {
            foreach (RT_Workspace.IComponent component in this.GetComponents())
            {
                if (string.Equals(component.DM_FullPhysicalDesignator(), componentName, StringComparison.OrdinalIgnoreCase))
                {
                    return component.DM_Comment();
                }
            }

            return string.Empty;
        }
    }
}
