/*
 * Drives the pin-mapping view for the model's components. It wraps each component in a
 * ComponentViewModel, tracks one selected component, and re-raises that component's property
 * changes for bindings. Choosing or loading a pin report file saves its data to the pin info and
 * schematic documents. Apply first imports pins marked ToLeft into schematic net names, then
 * exports to the pin report when any pin is marked ToRight, and logs renamed nets for each
 * direction. Schematic edits are bracketed by SchHelper.PreProcess and PostProcess in try/finally
 * blocks, and context-menu commands set pin sync statuses for visible or selected pins.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Classes.ComponentService;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI.Interactivity;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Helpers.Sch;
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.Model;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.PinReport;
using FPGA.PinMapper.PinReport.Dialogs;
using FPGA.PinMapper.PinReport.Exporters;
using FPGA.PinMapper.Updaters.Sch;
using FPGA.PinMapper.ViewModel.Comparers;
using FPGA.PinMapper.ViewModel.FpgaInfo;
using FPGA.PinMapper.ViewModel.SyncStatusSetters;
using Rt_PinInfo.Interfaces;
using RT_PCB;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Component = FPGA.PinMapper.Model.Component;

namespace FPGA.PinMapper.ViewModel
{
    public class PinMapperViewModel : ViewModelBase
    {
        /// <summary>
        /// RefreshComponents tolerates a null model by leaving Components empty.
        /// </summary>
        private readonly PinMapperModel model;

        public ObservableCollection<ComponentViewModel> Components { get; } = new ObservableCollection<ComponentViewModel>();

        /// <summary>
        /// Every FpgaInfoMode value, sorted by underlying value as Enum.GetValues returns them.
        /// </summary>
        public IEnumerable<FpgaInfoMode> FpgaInfoModes { get; } = (FpgaInfoMode[])Enum.GetValues(typeof(FpgaInfoMode));

        /// <summary>
        /// All layer constants except MECHANICAL1 and MECHANICAL2.
        /// </summary>
        public TLayerConstant[] HiddenLayers { get; } = Enum.GetValues(typeof(TLayerConstant)).Cast<TLayerConstant>().Where(l => l != TLayerConstant.MECHANICAL1 && l != TLayerConstant.MECHANICAL2).ToArray();

        /// <summary>
        /// Pairs every layer constant with gray, so no layer gets another colour here.
        /// </summary>
        public Tuple<TLayerConstant, Color>[] LayersColors { get; } = Enum.GetValues(typeof(TLayerConstant)).Cast<TLayerConstant>().Select(l => Tuple.Create(l, Colors.Gray)).ToArray();

        public ObservableCollection<ContextCommand> PinTableContextCommands { get; } = new ObservableCollection<ContextCommand>();

        public PinMapperViewModel(PinMapperModel model)
        {
            this.model = model;
            InitPinTableContextCommands();
            RefreshComponents();
            // The initial selection is the first component owning a part whose Selected flag is
            // set, or null if there is none. Assigning it through the setter subscribes to its
            // changes and prepares its footprint and pin report.
            SelectedComponent = Components.FirstOrDefault(c => c.Component.Parts.Any(p => p.Selected));
        }

        /// <summary>
        /// Rebuilds Components from the model and shares one ComponentService among all the view
        /// models. Each view model starts with null external pin data and a default status config
        /// before it is added, and a null model or null component list leaves the collection empty.
        /// </summary>
        private void RefreshComponents()
        {
            Components.Clear();
            var components = model?.Components;
            if (components == null) return;
            var service = new ComponentService();
            foreach (var component in components)
            {
                var viewModel = new ComponentViewModel(component, service, this);
                viewModel.SetExternalPinData(null, new SyncStatusSetterConfig());
                Components.Add(viewModel);
            }
        }

        private ComponentViewModel selectedComponent;
        /// <summary>
        /// A new value moves the PropertyChanged subscription from the old component to the new
        /// one, so only the selected component's changes are forwarded. It then raises
        /// notifications for every property derived from the selection.
        /// </summary>
        public ComponentViewModel SelectedComponent
        {
            get { return selectedComponent; }
            set
            {
                if (selectedComponent == value) return;
                if (selectedComponent != null)
                    selectedComponent.PropertyChanged -= OnSelectedComponentPropertyChanged;
                selectedComponent = value;
                // Preparation runs before subscribing, so changes raised while the report file
                // loads are not forwarded from here. The explicit notifications below cover them
                // instead.
                PrepareComponentToDisplay(selectedComponent);
                if (selectedComponent != null)
                    selectedComponent.PropertyChanged += OnSelectedComponentPropertyChanged;
                RaisePropertyChanged(nameof(SelectedComponent));
                RaisePropertyChanged(nameof(ExternalPinData));
                RaisePropertyChanged(nameof(SelectedFootprint));
                RaisePropertyChanged(nameof(PinReportFile));
                RaisePropertyChanged(nameof(CanChoosePinReportFile));
                RaisePropertyChanged(nameof(CanApply));
            }
        }

        /// <summary>
        /// Picks the default footprint, then reloads the remembered pin report file only when a
        /// path and a known kind are set and no pin data is loaded yet. Returning to a component
        /// that already has data therefore does not read its file again. This path uses
        /// DefaultDirection ToRight, whereas choosing a file through PinReportFile or the dialog
        /// uses ToLeft.
        /// </summary>
        private void PrepareComponentToDisplay(ComponentViewModel component)
        {
            if (component == null) return;
            component.SetSelectedFootprintByDefault();
            if (!String.IsNullOrEmpty(component.PinReportFile) &&
                component.PinReportFileKind != TPinReportFileKind.Undefined &&
                component.ExternalPinData == null)
                component.SetPinReportFile(component.PinReportFile, component.PinReportFileKind,
                    new SyncStatusSetterConfig() { DefaultDirection = DefaultSyncDirection.ToRight });
        }

        public PinTable ExternalPinData => SelectedComponent?.ExternalPinData;

        public FootprintViewModel SelectedFootprint => SelectedComponent?.SelectedFootprint;




        /// <summary>
        /// Mirrors only three component properties and ignores other names. An ExternalPinData
        /// change also refreshes CanApply, because Apply needs loaded pin data.
        /// </summary>
        private void OnSelectedComponentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ComponentViewModel.ExternalPinData))
            {
                RaisePropertyChanged(nameof(ExternalPinData));
                RaisePropertyChanged(nameof(CanApply));
                return;
            }
            if (e.PropertyName == nameof(ComponentViewModel.PinReportFile))
            {
                RaisePropertyChanged(nameof(PinReportFile));
                return;
            }
            if (e.PropertyName == nameof(ComponentViewModel.SelectedFootprint))
            {
                RaisePropertyChanged(nameof(SelectedFootprint));
                return;
            }
        }

        private bool showBanks;
        public bool ShowBanks
        {
            get { return showBanks; }
            set
            {
                if (showBanks == value) return;
                showBanks = value;
                RaisePropertyChanged(nameof(ShowBanks));
            }
        }

        private IOpenPinReportFileDialog openPinReportFileDialog;
        /// <summary>
        /// Created on first access and reused for every later call.
        /// </summary>
        private IOpenPinReportFileDialog OpenPinReportFileDialog
        {
            get
            {
                if (openPinReportFileDialog == null) openPinReportFileDialog = new OpenPinReportFileDialog();
                return openPinReportFileDialog;
            }
        }

        private ISavePinReportFileDialog savePinReportFileDialog;
        private ISavePinReportFileDialog SavePinReportFileDialog
        {
            get
            {
                if (savePinReportFileDialog == null) savePinReportFileDialog = new SavePinReportFileDialog();
                return savePinReportFileDialog;
            }
        }

        /// <summary>
        /// Seeds the save dialog with the current name, kind and allowed kinds, where null is
        /// passed through as given. Only on confirmation are the chosen kind and full path written
        /// back through the ref parameters; on cancel both stay unchanged and false is returned.
        /// </summary>
        private bool DoSavePinReportFileDialog(ref string fileName, ref TPinReportFileKind fileKind,
            TPinReportFileKind[] availableFileKinds = null)
        {
            SavePinReportFileDialog.AvailableFileKinds = availableFileKinds;
            SavePinReportFileDialog.FileKind = fileKind;
            SavePinReportFileDialog.DefaultFileName = fileName;
            if (SavePinReportFileDialog.ShowDialog())
            {
                fileKind = SavePinReportFileDialog.FileKind;
                fileName = SavePinReportFileDialog.GetFullFileName();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the external pin data into the pin info document, then sets schematic external
        /// net names for pins linked to a placed part. PostProcess sits in finally so it follows
        /// PreProcess even if either step throws. When called from DoApply, this bracket nests
        /// inside DoApply's own pair.
        /// </summary>
        private void SavePinReportDataToPinInfoAndSchematicDocuments(ComponentViewModel componentViewModel)
        {
            SchHelper.PreProcess();
            try
            {
                FpgaPinMapperHelper.SavePinReportDataToPinInfoDocument(componentViewModel.ExternalPinData,
                    componentViewModel.Component);
                using (var updater = new SchExternalNetNamesUpdater())
                {
                    updater.SetPinsExternalNetNames(model.ProjectFullPath,
                        componentViewModel.Pins.Where(p => p.Pin != null && p.Pin.Part.Placed).ToArray());
                }
            }
            finally
            {
                SchHelper.PostProcess();
            }
        }

        /// <summary>
        /// A new path is loaded with kind Undefined and DefaultDirection ToLeft, and documents are
        /// saved only when SetPinReportFile returns true. With no selected component the value is
        /// dropped.
        /// </summary>
        public string PinReportFile
        {
            get { return SelectedComponent?.PinReportFile; }
            set
            {
                if (PinReportFile == value) return;
                var componentViewModel = SelectedComponent;
                if (componentViewModel == null) return;
                if (componentViewModel.SetPinReportFile(value, TPinReportFileKind.Undefined,
                    new SyncStatusSetterConfig() { DefaultDirection = DefaultSyncDirection.ToLeft }))
                    SavePinReportDataToPinInfoAndSchematicDocuments(componentViewModel);
            }
        }

        public bool CanChoosePinReportFile
        {
            get { return SelectedComponent != null; }
        }

        /// <summary>
        /// The dialog is reset to kind Undefined on each call, and a cancelled dialog changes
        /// nothing. A confirmed file is loaded toward ToLeft, and documents are saved only if
        /// loading returns true.
        /// </summary>
        private void ChoosePinReportFile()
        {
            var componentViewModel = SelectedComponent;
            if (componentViewModel == null) return;
            OpenPinReportFileDialog.FileKind = TPinReportFileKind.Undefined;
            if (!OpenPinReportFileDialog.ShowDialog()) return;
            var fileName = OpenPinReportFileDialog.GetFullFileName();
            var fileKind = OpenPinReportFileDialog.FileKind;
            if (componentViewModel.SetPinReportFile(fileName, fileKind,
                new SyncStatusSetterConfig() { DefaultDirection = DefaultSyncDirection.ToLeft }))
                SavePinReportDataToPinInfoAndSchematicDocuments(componentViewModel);
        }

        private void DoImport(ComponentViewModel component, PinRecordViewModel[] pins, out NetNameDiff[] renamedNets)
        {
            using (var updater = new SchNetNamesUpdater())
            {
                updater.SetPinsNetNames(model.ProjectFullPath, pins);
                // The renamed nets are copied to an array inside the using block, before the
                // updater is disposed. The user is told the count even when it is zero.
                renamedNets = updater.RenamedNets.ToArray();
            }
            Messages.ShowInfo(renamedNets.Length == 0
                ? "No nets has been renamed."
                : $"{renamedNets.Length} net(s) were renamed.");
        }

        private void DoExport(ComponentViewModel component, ref string fileName, ref TPinReportFileKind fileKind, PinRecordViewModel[] pinsToApply,
            TPinReportFileKind[] availableFileKinds = null)
        {
            // An unset format falls back to CSV_Melnotro before the dialog opens, so the dialog
            // always starts on a concrete kind.
            if (fileKind == TPinReportFileKind.Undefined) fileKind = TPinReportFileKind.CSV_Melnotro;
            // With no preset name the save dialog opens, and cancelling returns without exporting.
            // A preset name, as ApplyToRight passes from PinReportFile, skips the dialog.
            if (String.IsNullOrEmpty(fileName) &&
                !DoSavePinReportFileDialog(ref fileName, ref fileKind, availableFileKinds)) return;
            // Even after the dialog, an empty name or an Undefined kind aborts, so the factory is
            // never asked for an Undefined exporter.
            if (String.IsNullOrEmpty(fileName) || fileKind == TPinReportFileKind.Undefined) return;
            var exporter = PinReportFileExporterFactory.GetExporter(fileKind);
            // The exporter writes the given pins in the order they are passed, which is why
            // DoExportToMelnotro sorts them first.
            exporter.Run(component, pinsToApply, fileName);
            Messages.PinsWereExportedToInfo(fileName);
        }

        /// <summary>
        /// Builds a log path in the project's log folder. It returns null when no project matches
        /// the model's path or the folder path is empty.
        /// </summary>
        private string GetLogFileName(Component component, string applyOperation)
        {
            var project = EdpHelper.GetProjectFromPath(component.Model.ProjectFullPath);
            if (project == null) return null;

            string dir = project.DM_InitializeLogFolderPath();
            if (String.IsNullOrEmpty(dir)) return null;

            
            // Combines designator, comment, operation and local time. Each invalid file-name
            // character is then replaced by '-', so a time shown as 14:05:33 becomes 14-05-33.
            string fileName = $"{component.PhysicalDesignator} ({component.Comment}) {applyOperation} {DateTime.Now}";
            foreach (var c in System.IO.Path.GetInvalidFileNameChars())
                fileName = fileName.Replace(c, '-');
            fileName += ".log";
            return System.IO.Path.Combine(dir, fileName);
        }

        /// <summary>
        /// Writes one tab-separated line per renamed net, overwriting any file with the same name;
        /// an empty sequence still creates an empty file. When no path can be built, a warning is
        /// shown and nothing is written.
        /// </summary>
        private void WriteApplyLog(ComponentViewModel componentViewModel, IEnumerable<NetNameDiff> renamedNets, string applyOperation)
        {
            string fileName = GetLogFileName(componentViewModel.Component, applyOperation);
            if (String.IsNullOrEmpty(fileName))
            {
                Messages.ShowWarning("Could not get path for log file.");
                return;
            }
            using (var sw = new System.IO.StreamWriter(fileName))
            {
                foreach (var diff in renamedNets)
                    sw.WriteLine($"Pin Designator={diff.Pin.Name}\tOld Net Name={diff.OldNetName}\tNew Net Name={diff.NewNetName}");
            }
        }









        /// <summary>
        /// Imports only pins marked ToLeft that are linked to a placed part, and returns before
        /// touching the schematic when there are none. The flag is set, never cleared, and an
        /// Import log is written only if at least one net was actually renamed.
        /// </summary>
        private void ApplyToLeft(ComponentViewModel component, ref bool needToUpdateComponentStatus)
        {
            var pinsToApply = component.Pins
                .Where(p => p.SyncStatus == PinRecordStatus.ToLeft && p.Pin != null && p.Pin.Part.Placed)
                .ToArray();
            if (pinsToApply.Length == 0) return;

            NetNameDiff[] renamedNets;
            DoImport(component, pinsToApply, out renamedNets);

            if (renamedNets.Length > 0)
            {
                needToUpdateComponentStatus = true;
                WriteApplyLog(component, renamedNets, "Import");
            }
        }

        private void ApplyToRight(ComponentViewModel component, ref bool needToUpdateComponentStatus)
        {
            // Runs only when some pin is marked ToRight, yet it exports every pin. It reuses the
            // component's current file and kind, so DoExport skips the dialog when a file is
            // already set.
            if (!component.Pins.Any(p => p.SyncStatus == PinRecordStatus.ToRight)) return;

            var fileName = component.PinReportFile;
            var fileKind = component.PinReportFileKind;
            var pinsToApply = component.Pins.ToArray();
            // Old external net names are captured before exporting so they can be compared with
            // the values read after SetPinReportFile below.
            var renamedNets = component.Pins
                .Where(p => p.Pin != null)
                .Select(p => new NetNameDiff() { Pin = p.Pin, OldNetName = p.ExternalNetName }).ToArray();

            DoExport(component, ref fileName, ref fileKind, pinsToApply);
            
            // Reloading the written file through SetPinReportFile gates both the status update and
            // the Export log.
            if (component.SetPinReportFile(fileName, fileKind))
            {
                needToUpdateComponentStatus = true;

                // Every pin captured before the export must still be present with a unique Pin
                // after reloading, since ToDictionary and the indexer throw otherwise.
                var dict = component.Pins.Where(p => p.Pin != null).ToDictionary(p => p.Pin, p => p.ExternalNetName);
                foreach (var renamedNet in renamedNets) 
                    renamedNet.NewNetName = dict[renamedNet.Pin];
                // Keeps only real changes: a pin going from A to B is logged, while a pin that
                // stays A drops out.
                renamedNets = renamedNets.Where(x => !string.Equals(x.OldNetName, x.NewNetName)).ToArray();
                WriteApplyLog(component, renamedNets, "Export");
            }
        }
        /// <summary>
        /// Set while DoApply runs and cleared at its end; other code can only read it.
        /// </summary>
        public bool KeepFieldsSorting { get; private set; }

        private bool CanApply
        {
            get
            {
                // Apply is possible only once the selected component has external pin data loaded.
                return SelectedComponent?.ExternalPinData != null;
            }
        }

        /// <summary>
        /// Import runs before export, and the pin data is then saved to the documents, all inside
        /// one PreProcess/PostProcess bracket. Statuses are recomputed with a default config only
        /// if either direction reported a change.
        /// </summary>
        private void DoApply()
        {
            var componentViewModel = SelectedComponent;
            if (componentViewModel?.ExternalPinData == null) return;

            KeepFieldsSorting = true;
            bool needToUpdateComponentStatus = false;
            SchHelper.PreProcess();
            try
            {
                ApplyToLeft(componentViewModel, ref needToUpdateComponentStatus);
                ApplyToRight(componentViewModel, ref needToUpdateComponentStatus);
                SavePinReportDataToPinInfoAndSchematicDocuments(componentViewModel);
                
            }
            finally
            {
                SchHelper.PostProcess();
            }
            if (needToUpdateComponentStatus)
                SyncStatusSetter.SetComponentStatus(componentViewModel, new SyncStatusSetterConfig());
            KeepFieldsSorting = false;
        }

        /// <summary>
        /// Exports every row that has a Pin and does nothing when there are none. Unlike
        /// ApplyToRight, it ignores sync statuses and does not call SetPinReportFile.
        /// </summary>
        private void DoExportToMelnotro()
        {
            var componentViewModel = SelectedComponent;
            if (componentViewModel == null) return;

            IComparer<Pin> comparer = new PinComparer();

            var pinsToApply = componentViewModel.Pins.Where(p => p.Pin != null).OrderBy(p => p.Pin, comparer).ToArray();
            if (!pinsToApply.Any()) return;

            string fileName = null;
            TPinReportFileKind fileKind = TPinReportFileKind.CSV_Melnotro;

            // This export always asks for a file name and offers only the CSV_Melnotro format.
            DoExport(componentViewModel, ref fileName, ref fileKind, pinsToApply, new[] { TPinReportFileKind.CSV_Melnotro });
        }

        private ICommand choosePinReportFileCommand;
        public ICommand ChoosePinReportFileCommand
        {
            // CanChoosePinReportFile is the can-execute check, so the command is disabled without
            // a selection.
            get { return choosePinReportFileCommand ?? (choosePinReportFileCommand = new RelayCommand<object>(obj => ChoosePinReportFile(), obj => CanChoosePinReportFile)); }
        }

        private ICommand applyCommand;
        public ICommand ApplyCommand
        {
            // The can-execute check mirrors the early return in DoApply when no pin data is
            // loaded.
            get { return applyCommand ?? (applyCommand = new RelayCommand<object>(obj => DoApply(), obj => CanApply)); }
        }

        private ICommand exportToMelnotroCommand;
        public ICommand ExportToMelnotroCommand
        {
            // Has no can-execute check; DoExportToMelnotro itself returns when nothing is
            // selected.
            get { return exportToMelnotroCommand ?? (exportToMelnotroCommand = new RelayCommand<object>(obj => DoExportToMelnotro())); }
        }

        private ICommand prevComponentCommand;
        private ICommand nextComponentCommand;

        /// <summary>
        /// Steps through Components with wrap-around. With 3 components, delta -1 from index 0
        /// gives -1 and wraps to 2, and delta 1 from index 2 gives 3 and wraps to 0. With no
        /// selection, delta 1 picks index 0 and delta -1 picks the last one.
        /// </summary>
        private void SelectNextComponent(int delta)
        {
            if (Components.Count == 0) return;
            int index = SelectedComponent == null ? -1 : Components.IndexOf(SelectedComponent);
            index += delta;
            if (index < 0) index = Components.Count - 1;
            else if (index >= Components.Count) index = 0;
            SelectedComponent = Components[index];
        }

        public ICommand PrevComponentCommand
        {
            get { return prevComponentCommand ?? (prevComponentCommand = new RelayCommand<object>(obj => SelectNextComponent(-1))); }
        }

        public ICommand NextComponentCommand
        {
            get { return nextComponentCommand ?? (nextComponentCommand = new RelayCommand<object>(obj => SelectNextComponent(1))); }
        }



        /// <summary>
        /// Builds the fixed menu in which each SetStatusCommand routes back to
        /// DoPinTableContextCommand with its SetStatusAction. The separators carry no command.
        /// </summary>
        private void InitPinTableContextCommands()
        {
            PinTableContextCommands.Clear();
            PinTableContextCommands.Add(new SetStatusCommand("Update All pins in Schematic", DoPinTableContextCommand, SetStatusAction.ToLeftAll));
            PinTableContextCommands.Add(new SetStatusCommand("Update All pins in Pin File", DoPinTableContextCommand, SetStatusAction.ToRightAll));
            PinTableContextCommands.Add(new SetStatusCommand("Ignore for All pins", DoPinTableContextCommand, SetStatusAction.IgnoreAll));
            PinTableContextCommands.Add(new ContextCommandSeperator());
            PinTableContextCommands.Add(new SetStatusCommand("Update Selected pins in Schematic", DoPinTableContextCommand, SetStatusAction.ToLeftSelected));
            PinTableContextCommands.Add(new SetStatusCommand("Update Selected pins in Pin File", DoPinTableContextCommand, SetStatusAction.ToRightSelected));
            PinTableContextCommands.Add(new SetStatusCommand("Ignore for Selected pins", DoPinTableContextCommand, SetStatusAction.IgnoreSelected));
            PinTableContextCommands.Add(new ContextCommandSeperator());
            PinTableContextCommands.Add(new SetStatusCommand("Default for All pins", DoPinTableContextCommand, SetStatusAction.DefaultAll));
            PinTableContextCommands.Add(new SetStatusCommand("Default for Selected pins", DoPinTableContextCommand, SetStatusAction.DefaultSelected));
        }

        /// <summary>
        /// A null status recomputes default statuses for the given pins with DefaultDirection
        /// ToRight. Otherwise each pin takes the first of its AvailableStatuses whose Status
        /// matches, and a pin offering no such entry keeps its current status.
        /// </summary>
        private void DoPinTableContextCommand(ComponentViewModel component, IEnumerable<PinRecordViewModel> pins, PinRecordStatus? status)
        {
            if (status == null)
            {
                SyncStatusSetter.SetComponentStatus(component, new SyncStatusSetterConfig() {DefaultDirection = DefaultSyncDirection.ToRight}, pins);
                return;
            }
            var pinStatus = status.Value;
            foreach (var pin in pins)
            {
                foreach (var details in pin.AvailableStatuses)
                {
                    if (details.Status != pinStatus) continue;
                    pin.SyncStatus = details;
                    break;
                }
            }
        }

        /// <summary>
        /// "All" actions act on VisiblePins and "Selected" actions on SelectedPins. Nothing happens
        /// without a selected component, for a command that is not a SetStatusCommand such as a
        /// separator, or for an action the switch does not list.
        /// </summary>
        private void DoPinTableContextCommand(ContextCommand command)
        {
            var component = SelectedComponent;
            if (component == null) return;

            var setStatus = command as SetStatusCommand;
            if (setStatus == null) return;

            switch (setStatus.Status)
            {
                case SetStatusAction.ToLeftAll:
                    DoPinTableContextCommand(component, component.VisiblePins, PinRecordStatus.ToLeft);
                    break;
                case SetStatusAction.ToRightAll:
                    DoPinTableContextCommand(component, component.VisiblePins, PinRecordStatus.ToRight);
                    break;
                case SetStatusAction.IgnoreAll:
                    DoPinTableContextCommand(component, component.VisiblePins, PinRecordStatus.Ignore);
                    break;
                case SetStatusAction.ToLeftSelected:
                    DoPinTableContextCommand(component, component.SelectedPins, PinRecordStatus.ToLeft);
                    break;
                case SetStatusAction.ToRightSelected:
                    DoPinTableContextCommand(component, component.SelectedPins, PinRecordStatus.ToRight);
                    break;
                case SetStatusAction.IgnoreSelected:
                    DoPinTableContextCommand(component, component.SelectedPins, PinRecordStatus.Ignore);
                    break;
                case SetStatusAction.DefaultAll:
                    DoPinTableContextCommand(component, component.VisiblePins, null);
                    break;
                case SetStatusAction.DefaultSelected:
                    DoPinTableContextCommand(component, component.SelectedPins, null);
                    break;
            }
        }
    }
}
