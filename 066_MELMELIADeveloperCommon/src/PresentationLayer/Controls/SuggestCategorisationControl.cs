/*
 * Shows a grid of board devices, each with a suggested categorisation (logic, passive, test,
 * ignored or unfitted), lets the user pick a definition, a footprint or configuration per row, and
 * reports the ticked rows as device settings descriptors. PopulateAsync stores the request and
 * calls GenerateSuggestionsAsync, which asks the controller for a grid model on a cancellable
 * task; when it finishes, SetModel loads the model and wires per-row cell controllers. Cell edits
 * feed UpdateRowAssignability, which locks, unlocks and ticks each row's Assign checkbox.
 * Assignments and TestsToAdd then read the ticked rows back from the cell tags and combo
 * selections. All row logic relies on the fixed column layout and on row 0 being the header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;
using DevAge.ComponentModel.Validator;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Interfaces;
using MELMELIA.AppsCommon.PresentationLayer.Controls;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.GridModel;
using MELMELIA.Controls.SGrid;
using MELMELIA.Controls.SGrid.Controllers;
using MELMELIA.Controls.SGrid.Model;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DeveloperCommon.PresentationLayer.Dialogs;
using MELMELIA.DI;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.Logic;
using Cell = SourceGrid.Cells.Cell;
using CheckBox = SourceGrid.Cells.CheckBox;
using ComboBox = SourceGrid.Cells.Editors.ComboBox;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
{
    public partial class SuggestCategorisationControl : UserControl, IQueryConfigValue
    {
        /// <summary>
        /// Dependencies set by the autowirer after construction, so the constructor cannot use
        /// them; anything that needs them runs from PostAutowireInitialiser or later.
        /// </summary>
        [Autowire]
        readonly IQueryDeviceController m_queryDeviceController;
        [Autowire]
        readonly ILogicLibraryController m_logicLibraryController;
        [Autowire]
        readonly ILibraryBrowserDialogController m_libraryBrowserController;
        [Autowire]
        readonly IBomController m_bomController;
        [Autowire]
        readonly ISuggestCategorisationControlController m_controller;
        [Autowire]
        readonly Func<IViewToolStripItems> m_viewItemsFactory;
        [Autowire]
        readonly IXJEaseLibraryController m_libraryController;
        [Autowire]
        readonly Func<Owned<LibraryFileDetailsDialog>> m_libraryFileDetailsDialogFactory;
        [Autowire]
        readonly Func<IQueryConfigValue, Owned<DeviceConfigurationDialog>> m_deviceConfigDialogFactory;
        [Autowire]
        readonly IAutowirer m_autowirer;

        /// <summary>
        /// Set by PopulateAsync; GenerateSuggestionsAsync returns at once while m_devices is still
        /// null, so a library change before population does nothing.
        /// </summary>
        IEnumerable<DeviceDescriptor> m_devices;
        SuggestedDeviceType m_suggestion;

        /// <summary>
        /// Kept so CancelSuggestionTask and CancelSuggestTaskAndWait can tell whether a generation
        /// run is still in progress.
        /// </summary>
        Task<List<List<IGridCell>>> m_createSuggestionsTask;

        /// <summary>
        /// The designer-plugin flag hides the configuration button and limits the view menu; the
        /// auto-add flag decides whether TestsToAdd yields anything.
        /// </summary>
        bool m_inDesignerPlugin;
        bool m_autoAddTests;

        /// <summary>
        /// Cloned from the SourceGrid defaults in SetModel and shared by every row; the two
        /// incomplete views get the yellow background to flag cells that still need input.
        /// </summary>
        IView m_completeComboView;
        IView m_incompleteComboView;
        IView m_completeView;
        IView m_incompleteView;

        /// <summary>
        /// Replaced on every generation run and disposed both before replacement and in Dispose; a
        /// null value after disposal is treated as cancelled.
        /// </summary>
        CancellationTokenSource m_createSuggestionsCancellationTokenSource;

        /// <summary>
        /// Created in PopulateAsync, so SetViewMenu, and therefore SetButtonStates, depend on
        /// PopulateAsync having run first.
        /// </summary>
        IViewToolStripItems m_viewItems;

        /// <summary>
        /// Column layout of every model row: device reference, assign-as type combo, definition
        /// combo, config or footprint cell, and the Assign checkbox.
        /// </summary>
        const int ReferenceColumn = 0;
        const int AssignAsColumn = 1;
        const int DefinitionColumn = 2;
        const int ConfigColumn = 3;
        const int AssignColumn = 4;

        /// <summary>
        /// Short name of the library picked in the toolbar combo ("All" is the first entry); passed
        /// to the controller when suggestions are generated.
        /// </summary>
        string m_libraryName;

        /// <summary>
        /// Placeholder text put into a combo cell that has no selection;
        /// GetTagFromValueTypedControlItem treats it as no value because it is not a
        /// TypedControlItem.
        /// </summary>
        const string SelectValueString = "<select>";

        /// <summary>
        /// Texts for a Test row's config cell: Not Set when the collection is empty, Not Complete
        /// when CheckDevice reports a problem, Set otherwise.
        /// </summary>
        const string ConfigNotSet = "<Not Set>";
        const string ConfigNotComplete = "<Not Complete>";
        const string ConfigSet = "<Set>";

        [Browsable(false)]
        public IEnumerable<AppsCommon.DeviceSettingsDescriptor> Assignments
        {
            // Evaluated lazily, so the grid is read when the caller enumerates, not when the
            // property is fetched.
            get
            {
                foreach (int row in GetAssignableRowIndexes())
                {
                    // One descriptor per ticked row, chosen by the row's assign-as type;
                    // CreateLogicSettings returns null when there is no logic library, so Logic
                    // rows can yield null entries.
                    yield return GetRowType(row) switch
                    {
                        AssignAsType.Ignored => CreateIgnoredSettings(row),
                        AssignAsType.Logic => CreateLogicSettings(row),
                        AssignAsType.Passive => CreatePassiveSettings(row),
                        AssignAsType.Test => CreateTestSettings(row),
                        AssignAsType.Unfitted => CreateUnfittedSettings(row),
                        _ => throw new ArgumentException("Type of device not handled")
                    };
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<DeviceTestFunction> TestsToAdd
        {
            // Only ticked Test rows contribute, each with every suggested function from its device
            // file.
            get
            {
                if (!m_autoAddTests)
                {
                    yield break;
                }

                foreach (int row in GetAssignableRowIndexes())
                {
                    if (GetRowType(row) != AssignAsType.Test)
                    {
                        continue;
                    }

                    foreach (DeviceTestFunction function in CreateTestsToAdd(row))
                    {
                        yield return function;
                    }
                }
            }
        }

        /// <summary>
        /// RowsCount includes the header row, so a grid with a header and 5 device rows reports 5.
        /// </summary>
        [Browsable(false)]
        public int SuggestionCount => m_devicesGridPanel.Grid.RowsCount - 1;  // don't forget about header row

        public bool CancelAddingTests { get; set; }
        public bool DontShowAutoTestsMessage { get; private set; }

        /// <summary>
        /// Starts at None; PopulateAsync replaces it with the requested field only if the BOM
        /// controller offers that field, and the display combo changes it later.
        /// </summary>
        public BomField BomInfoToDisplay { get; private set; } = BomField.None;

        readonly System.Drawing.Color m_incompleteCellColour = MelmeliaColours.Yellow;

        /// <summary>
        /// One shared controller instance is added to every config cell; its double-click opens the
        /// configuration dialog for the whole current selection.
        /// </summary>
        readonly CustomEvents m_doubleClickConfigController = new CustomEvents();

        public SuggestCategorisationControl()
        {
            // The grid events are hooked after InitializeComponent because the grid panel only
            // exists once the designer code has built it.
            InitializeComponent();

            m_devicesGridPanel.Grid.MouseDown += m_devicesGrid_MouseDown;
            m_devicesGridPanel.Grid.Selection.SelectionChanged += GridSelectionChanged;
            m_doubleClickConfigController.DoubleClick += (s, e) => EditDeviceConfiguration();
        }

        /// <summary>
        /// Runs once autowiring has filled the fields: the display combo gets its own dependencies
        /// wired, then the library combo is filled from the library controller.
        /// </summary>
        [PostAutowire]
        private void PostAutowireInitialiser()
        {
            m_autowirer.Wire(m_comboBoxDisplayOptions);
            PopulateLibraryComboBox();
        }

        /// <summary>
        /// The running generation task is cancelled before the token source is disposed and nulled,
        /// so the awaiting GenerateSuggestionsAsync sees a cancelled or null source and returns
        /// without touching disposed controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CancelSuggestionTask();
                components?.Dispose();
                m_createSuggestionsCancellationTokenSource?.Dispose();
                m_createSuggestionsCancellationTokenSource = null;
            }

            base.Dispose(disposing);
        }

        #region Main Public Members

        /// <summary>
        /// Resets the control for a new request and waits for suggestions; calling it again
        /// rebuilds the grid and context menu from scratch.
        /// </summary>
        public async Task PopulateAsync(SuggestCategorisationConfig config, Progress<int>? progress = null)
        {
            m_devices = config.Devices;
            m_suggestion = config.Suggestions;

            BomInfoToDisplay = GetDisplayBomField(config.BomToDisplay ?? BomField.None);
            m_inDesignerPlugin = config.IsInDesignerPlugin;
            m_autoAddTests = config.AutoAddTests;

            SetupFilterOptions();

            ClearGrid();
            // Clear removes every item from the context menu, including the designer's Details
            // entry, before the view items are installed.
            m_contextMenuStrip.Items.Clear();
            m_viewItems = m_viewItemsFactory();
            // In the designer plugin no view items are offered; otherwise Logic and Test view
            // entries are installed.
            m_viewItems.Install(m_contextMenuStrip,
                m_inDesignerPlugin ? ViewItemsOptions.None : (ViewItemsOptions.Logic | ViewItemsOptions.Test));
            if (m_inDesignerPlugin)
            {
                m_buttonConfiguration.Visible = false;
            }

            // A fresh Progress is used when the caller passes none, because the controller call
            // takes a non-null progress.
            await GenerateSuggestionsAsync(progress ?? new Progress<int>());
        }

        public void ClearGrid()
        {
            // An empty model leaves the grid with no rows, which is what callers see while a new
            // generation is in flight.
            m_devicesGridPanel.Grid.SetModel(Enumerable.Empty<IEnumerable<IGridCell>>());
        }

        /// <summary>
        /// Answers configuration queries for the dialog opened in EditDeviceConfiguration, which
        /// receives this control as its IQueryConfigValue. Only selected rows are searched; the
        /// first selected row holding the device supplies its config tag, and an empty sequence is
        /// returned when no such row exists or its tag is not a ConfigValueCollection.
        /// </summary>
        public IEnumerable<ConfigValue> GetConfigValues(DeviceDescriptor device)
        {
            var selectedRows = m_devicesGridPanel.Grid.GetSelectedRowIndexes();
            var rowsForDevice = selectedRows.Where(r => GetDeviceFromRow(r).Equals(device));
            var result = Enumerable.Empty<ConfigValue>();
            if (rowsForDevice.Any())
            {
                int row = rowsForDevice.First();
                if (GetConfigFromRow(row) is ConfigValueCollection config)
                {
                    result = config;
                }
            }

            return result;
        }

        /// <summary>
        /// Blocks the caller until a running generation finishes after cancellation; returns
        /// immediately when no task exists or it has already completed.
        /// </summary>
        public void CancelSuggestTaskAndWait()
        {
            if (m_createSuggestionsTask == null || m_createSuggestionsTask.IsCompleted)
            {
                return;
            }

            CancelSuggestionTask();
            m_createSuggestionsTask.Wait();
        }

        #endregion


        #region Main Population Helpers

        /// <summary>
        /// Example: a config asking for a field the BOM controller does not list falls back to
        /// None, so reference cells show only the device name.
        /// </summary>
        private BomField GetDisplayBomField(BomField suggestedField)
        {
            // Check the desired bom field is available before displaying
            var fields = m_bomController.GetAvailableBomFields();
            return fields.Contains(suggestedField) ? suggestedField : BomField.None;
        }

        private void PopulateLibraryComboBox()
        {
            // Only valid library metadata is offered, by short name, with "All" prepended as index
            // 0.
            var options = m_libraryController.LibraryMetadata.Where(lm => lm.IsValid).Select(lm => lm.ShortName);
            options = options.Prepend("All");
            m_libraryComboBox.Items.AddRange(options.ToArray());
            // Setting the index raises SelectedIndexChanged while m_libraryName is still null, so
            // the handler skips regeneration; the name is recorded only afterwards.
            m_libraryComboBox.SelectedIndex = 0;
            m_libraryName = m_libraryComboBox.ComboBox.SelectedItem as string;
        }

        /// <summary>
        /// Sets which "Only ..." entries the Assign drop-down shows for the current suggestion
        /// kind; the Ignore, Unfitted, All and Nothing entries are never changed here.
        /// </summary>
        private void SetupFilterOptions()
        {
            m_onlyTestDevicesToolStripMenuItem.Visible =
                m_suggestion == SuggestedDeviceType.OnlyTest ||
                m_suggestion == SuggestedDeviceType.All;

            m_onlyPassiveDevicesToolStripMenuItems.Visible =
                RequirePassiveSuggestionsOnly() ||
                m_suggestion == SuggestedDeviceType.All;

            m_onlyLogicDevicesToolStripMenuItem.Visible =
                m_suggestion == SuggestedDeviceType.OnlyLogic ||
                m_suggestion == SuggestedDeviceType.All;
        }

        /// <summary>
        /// Runs one generation pass; the tool strip stays disabled until
        /// CreateSuggestionsTask_TaskCompleted re-enables it, so a cancelled pass leaves it
        /// disabled.
        /// </summary>
        private async Task GenerateSuggestionsAsync(Progress<int> progress)
        {
            if (m_devices == null)
            {
                return;
            }

            m_createSuggestionsCancellationTokenSource?.Dispose();
            m_createSuggestionsCancellationTokenSource = new CancellationTokenSource();
            m_toolStrip.Enabled = false;

            m_createSuggestionsTask = m_controller.CreateSuggestionsAsync(m_devices, m_suggestion, m_libraryName,
                m_createSuggestionsCancellationTokenSource.Token, progress);
            // The awaited task can return when the user decides to close the window.
            // If this happens the objects that this method accesses will be disposed.
            // Therefore, we must give the awaited task the option to return before we access disposed objects.
            var model = await m_createSuggestionsTask;

            // If the user cancels the task, we don't want to go any further (it'll be using disposed objects)
            if (IsDisposed || m_createSuggestionsCancellationTokenSource?.IsCancellationRequested != false)
            {
                // Also taken after Dispose has nulled the token source: the null-conditional
                // yields null, and null != false is true.
                return;
            }

            OnModelCreationComplete(model);
        }

        private void OnModelCreationComplete(List<List<IGridCell>> model)
        {
            // The grid must be filled before the resize nudge so the panel lays out the new rows.
            CreateSuggestionsTask_TaskCompleted(model);

            // This is a hack (until decent auto resizing is implemented)
            Size += new Size(0, 1);
            Size -= new Size(0, 1);
        }

        /// <summary>
        /// SetModel runs first because every later step reads cells of the new model; BOM selection
        /// and reference text come after the tool strip is enabled, and cells are autosized last so
        /// they fit the final reference text.
        /// </summary>
        private void CreateSuggestionsTask_TaskCompleted(List<List<IGridCell>> model)
        {
            SetModel(model);

            SetButtonStates();
            m_toolStrip.Enabled = true;

            SetDisplayedBomInfoSelection();
            UpdateReferenceWithBomInfo();

            m_devicesGridPanel.Grid.AutoSizeCells();
        }

        /// <summary>
        /// Only an unfinished task is cancelled, so an already-completed run keeps its token source
        /// untouched.
        /// </summary>
        private void CancelSuggestionTask()
        {
            if (m_createSuggestionsTask is { IsCompleted: false })
            {
                m_createSuggestionsCancellationTokenSource?.Cancel();
            }
        }
        #endregion


        #region Grid Setup

        /// <summary>
        /// Loads the controller's model, then wires and evaluates each device row, starting from 1
        /// to skip the header.
        /// </summary>
        private void SetModel(List<List<IGridCell>> model)
        {

            m_devicesGridPanel.Grid.SetModel(model);

            // The views are created before the row loop because SetControllersForRow calls
            // SetSelectValueMessage, which assigns these views to cells.
            m_completeComboView = (IView)SourceGrid.Cells.Views.ComboBox.Default.Clone();
            m_completeView = (IView)SourceGrid.Cells.Views.Cell.Default.Clone();
            m_incompleteComboView = (IView)SourceGrid.Cells.Views.ComboBox.Default.Clone();
            m_incompleteView = (IView)SourceGrid.Cells.Views.Cell.Default.Clone();
            m_incompleteComboView.BackColor = m_incompleteCellColour;
            m_incompleteView.BackColor = m_incompleteCellColour;

            for (int row = 1; row < m_devicesGridPanel.Grid.Rows.Count; row++)
            {
                SetControllersForRow(row);
                UpdateRowAssignability(row);
            }

            SetColumnAutosizingAndResizeGrid();
        }

        // This needs better implementation, but current resizing doesn't works
        //  with auto cell sizing due to resizing in the form anyway
        private void SetColumnAutosizingAndResizeGrid()
        {
            // Column 0 (reference) only stretches; every other column also autosizes to its
            // content.
            m_devicesGridPanel.Grid.AutoStretchColumnsToFitWidth = true;

            m_devicesGridPanel.Grid.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None | SourceGrid.AutoSizeMode.EnableStretch;
            for (int i = 1; i < m_devicesGridPanel.Grid.ColumnsCount; i++)
            {
                m_devicesGridPanel.Grid.Columns[i].AutoSizeMode = SourceGrid.AutoSizeMode.EnableStretch | SourceGrid.AutoSizeMode.EnableAutoSize;
            }

            // Passive-only suggestions have no configuration, so the config column is hidden.
            if (RequirePassiveSuggestionsOnly())
            {
                m_devicesGridPanel.Grid.Columns.HideColumn(ConfigColumn);
            }

            m_devicesGridPanel.SetGridSizeToFitCells();
        }

        private void SetDisplayedBomInfoSelection()
        {
            m_comboBoxDisplayOptions.SelectedField = BomInfoToDisplay;
        }

        /// <summary>
        /// Wires the change handlers for one row according to its assign-as type. It runs again
        /// after the type is changed, when the definition and config cells have been replaced by
        /// new ones and need fresh controllers.
        /// </summary>
        private void SetControllersForRow(int row)
        {
            var rowType = GetRowType(row);

            // Assign As ComboBox
            if (NeedsController(row, AssignAsColumn))
            {
                m_devicesGridPanel.Grid.SetNewComboBoxValueChangedController(row, AssignAsColumn,
                    OnAssignAsTypeValueChanged);
            }

            // Unknown, Unfitted and Ignored rows have no definition or config cells to wire.
            if (rowType == default || rowType == AssignAsType.Unfitted || rowType == AssignAsType.Ignored)
            {
                return;
            }

            CellContext definition = m_devicesGridPanel.Grid.GetContext(row, DefinitionColumn);

            // Definition ComboBox controller
            ComboBoxValueChangedController definitionController = new ComboBoxValueChangedController(definition);
            // The combo controller raises OnComboBoxValueChanged for the type-specific handlers
            // below, while the value-changed controller keeps the placeholder and colour current;
            // the direct call sets the initial look.
            m_devicesGridPanel.Grid[row, DefinitionColumn].AddController(definitionController);
            m_devicesGridPanel.Grid.SetNewValueChangedController(row, DefinitionColumn, SetSelectValueMessage);
            SetSelectValueMessage(definition);

            switch (rowType)
            {
                // Choosing a logic type rebuilds the footprint list in the config column, and both
                // combos re-check whether the row is complete.
                case AssignAsType.Logic:
                    definitionController.OnComboBoxValueChanged += (s) =>
                    {
                        SetFootprints(s);
                        UpdateRowAssignability(s.Position.Row);
                    };
                    m_devicesGridPanel.Grid.SetNewComboBoxValueChangedController(row, ConfigColumn,
                        (s) => UpdateRowAssignability(s.Position.Row)); // Footprint combo box
                    m_devicesGridPanel.Grid.SetNewValueChangedController(row, ConfigColumn, SetSelectValueMessage);
                    SetFootprints(definition);
                    break;

                // Passive rows need only a definition, so the definition change just re-checks
                // assignability.
                case AssignAsType.Passive:
                    definitionController.OnComboBoxValueChanged +=
                        (s) => UpdateRowAssignability(s.Position.Row);
                    break;

                // Test rows get the shared double-click controller on any config cell the model
                // already supplied, and a definition change rebuilds the config cell with its
                // default configuration.
                case AssignAsType.Test:
                    var configCell = m_devicesGridPanel.Grid[row, ConfigColumn];
                    configCell?.AddController(m_doubleClickConfigController);

                    definitionController.OnComboBoxValueChanged += (s) =>
                    {
                        SetDefaultConfigurationState(s);
                        UpdateRowAssignability(s.Position.Row);
                    };
                    SetDefaultConfigurationState(definition);

                    break;
            }
        }

        private bool NeedsController(int row, int column)
        {
            // True when the cell has no ComboBoxValueChangedController yet.
            return m_devicesGridPanel.Grid[row, column].Controller.FindController(typeof(ComboBoxValueChangedController)) == null;
        }

        #endregion


        #region Row and UI Alerts

        private AssignAsType GetRowType(int row)
        {
            // The row type is the tag of the TypedControlItem selected in the assign-as combo, or
            // Unknown when there is no combo or no typed selection.
            return GetTagFromValueTypedControlItem<AssignAsType>(row, AssignAsColumn, AssignAsType.Unknown);
        }

        /// <summary>
        /// Logic rows need a definition and a footprint, Passive and Test rows need a definition,
        /// and Ignored or Unfitted rows are always assignable; any other type throws.
        /// </summary>
        private void UpdateRowAssignability(int row)
        {
            var assignAsValue = GetRowType(row);

            switch (assignAsValue)
            {
                case AssignAsType.Logic:
                    UpdateLogicAssignable(row);
                    break;

                case AssignAsType.Passive:
                case AssignAsType.Test:
                    UpdateTestOrPassiveAssignable(row);
                    break;

                case AssignAsType.Ignored:
                case AssignAsType.Unfitted:
                    UpdateAssignableState(row, true);
                    break;

                default:
                    throw new ArgumentException("Type of device not handled");
            }
        }

        private void UpdateTestOrPassiveAssignable(int row)
        {
            // If an item is selected for definition, we're assigned
            bool definitionIsSelected = HasDefinitionSelected<LibraryFile>(row);
            UpdateAssignableState(row, definitionIsSelected);
        }

        private void UpdateLogicAssignable(int row)
        {
            // If definition and footprint are selected, we're assigned
            bool definitionIsSelected = HasDefinitionSelected<LogicDeviceType>(row) && HasFootprintSelected(row);
            UpdateAssignableState(row, definitionIsSelected);
        }

        private bool HasDefinitionSelected<T>(int row) where T : class
        {
            // The placeholder string is not a TypedControlItem, so a combo showing "<select>"
            // counts as nothing selected.
            return m_devicesGridPanel.Grid.GetValueInCell<TypedControlItem<T>>(row, DefinitionColumn) is not null;
        }

        private bool HasFootprintSelected(int row)
        {
            return m_devicesGridPanel.Grid.GetValueInCell<TypedControlItem<LogicFootPrint>>(row, ConfigColumn) is not null;
        }

        /// <summary>
        /// Unlocking a locked checkbox also ticks it, while an already unlocked box keeps the
        /// user's choice; an incomplete row is unticked and locked. Example: removing a Logic row's
        /// footprint unticks and locks it, and picking one again ticks it.
        /// </summary>
        private void UpdateAssignableState(int row, bool assignable)
        {
            var checkbox = GetAssignCheckbox(row);
            if (assignable)
            {
                if (!checkbox.Editor.EnableEdit)
                {
                    checkbox.Editor.EnableEdit = true;
                    checkbox.Checked = true;
                }
            }
            else
            {
                checkbox.Checked = false;
                checkbox.Editor.EnableEdit = false;
            }

            SetButtonStates();
        }

        /// <summary>
        /// Details is enabled only when exactly one row is selected and it holds a library file.
        /// </summary>
        private void SetButtonStates()
        {
            SetConfigureButtonState();
            SetViewMenu();

            bool libraryFileInRow = GetLibraryFileInSelectedRow() != null;
            m_buttonDetails.Enabled = libraryFileInRow;
            m_detailsToolStripMenuItem.Enabled = libraryFileInRow;
        }

        private void SetViewMenu()
        {
            int[] selected = m_devicesGridPanel.Grid.GetSelectedRowIndexes();
            // The view menu is given a device only for a single selected row; any other selection
            // count clears it.
            DeviceDescriptor? device = selected.Length == 1 ? GetDeviceFromRow(selected[0]) : null;
            m_viewItems.SetDevice(device);
        }

        #endregion


        #region Event / Controller Delegates
        private bool RequirePassiveSuggestionsOnly()
        {
            // The three passive-only kinds share these rules: the passive filter entry is shown
            // and the config column is hidden.
            return m_suggestion == SuggestedDeviceType.OnlyPassive ||
                m_suggestion == SuggestedDeviceType.OnlyPassiveForPowerNetLinks ||
                m_suggestion == SuggestedDeviceType.OnlyPassiveForGroundNetLinks;
        }

        /// <summary>
        /// Rebuilds a row after its type changes: the old definition and config cells are dropped,
        /// the controller creates a new suggestion row for the new type, and its cells from the
        /// definition column onward are copied in. The row is then rewired, its reference text
        /// refreshed, assignability re-checked and the replaced cells repainted.
        /// </summary>
        private void OnAssignAsTypeValueChanged(CellContext sender)
        {
            int row = sender.Position.Row;
            var assignAsValue = GetRowType(sender.Position.Row);
            m_devicesGridPanel.Grid[row, DefinitionColumn] = null;
            m_devicesGridPanel.Grid[row, ConfigColumn] = null;

            var device = GetDeviceFromRow(row);
            var newest = m_controller.CreateDeviceSuggestions(device, assignAsValue.GetSuggestionType());

            // Skip(DefinitionColumn) drops the reference and assign-as cells of the new suggestion
            // so the existing ones, with their tag and controller, are kept.
            m_devicesGridPanel.Grid.UpdateRowModel(newest.Skip(DefinitionColumn), row, DefinitionColumn);
            SetControllersForRow(row);
            UpdateDeviceReferenceText(row);
            UpdateRowAssignability(row);

            InvalidateCell(row, DefinitionColumn);
            InvalidateCell(row, ConfigColumn);
        }

        private void InvalidateCell(int row, int column)
        {
            m_devicesGridPanel.Grid.InvalidateCell(new Position(row, column));
        }

        private void UpdateDeviceReferenceText(int row)
        {
            var device = GetDeviceFromRow(row);
            var deviceName = m_queryDeviceController.DisplayName(device);
            // The device's display name is combined with the BOM field currently chosen in the
            // display combo.
            var displayText = BomInfoToDisplay.GetDeviceDisplayName(deviceName, device, m_bomController);
            m_devicesGridPanel.Grid[row, ReferenceColumn].Value = displayText;
        }

        #endregion


        #region Payloads

        /// <summary>
        /// Builds the logic descriptor from the row's logic type and footprint within the built-in
        /// namespace; returns null when no logic library file is available.
        /// </summary>
        private LogicDeviceDescriptor? CreateLogicSettings(int row)
        {
            LDDFile? lddFile = m_logicLibraryController.GetLogicLibrary();

            if (lddFile == null)
            {
                return null;
            }

            var device = GetDeviceFromRow(row);
            var logicType = GetLogicTypeFromRow(row);
            string logicTypeName = logicType.Key;
            var logicFootPrint = GetLogicFootPrintFromRow(row);

            LDDFileNamespace? logicLibraryNameSpace = LDDFileNamespace.CreateDefault(LDDFileNamespace.BuiltInNamespace.MELMELIA);

            return new LogicDeviceDescriptor(device, lddFile.File, logicLibraryNameSpace, logicTypeName, logicFootPrint, "", false);
        }

        private ConnectPDDDeviceDescriptor CreatePassiveSettings(int row)
        {
            var device = GetDeviceFromRow(row);
            var libraryFile = GetLibraryFileFromRow(row);
            // Each board device is resolved to its board's IO context, which the passive and test
            // descriptors carry.
            IIoContext ioContext = m_queryDeviceController.GetBoardIoContext(device);

            return new ConnectPDDDeviceDescriptor(device, libraryFile, "", false, ioContext);
        }

        private TestDeviceDescriptor CreateTestSettings(int row)
        {
            var device = GetDeviceFromRow(row);
            var libraryFile = GetLibraryFileFromRow(row);
            // A row without a config tag contributes an empty configuration.
            var config = GetConfigFromRow(row) ?? Enumerable.Empty<ConfigValue>();
            IIoContext ioContext = m_queryDeviceController.GetBoardIoContext(device);

            return new TestDeviceDescriptor(device, libraryFile, "", false, null, config, ioContext);
        }

        /// <summary>
        /// Ignored and unfitted descriptors need only the device.
        /// </summary>
        private IgnoredDeviceDescriptor CreateIgnoredSettings(int row)
        {
            var device = GetDeviceFromRow(row);
            return new IgnoredDeviceDescriptor(device, "");
        }

        private UnfittedDeviceDescriptor CreateUnfittedSettings(int row)
        {
            var device = GetDeviceFromRow(row);
            return new UnfittedDeviceDescriptor(device, "");
        }

        /// <summary>
        /// Reloads the device file through the controller for the row's library file and converts
        /// each of its suggested functions into a test function referring to this device.
        /// </summary>
        private IEnumerable<DeviceTestFunction> CreateTestsToAdd(int row)
        {
            var device = GetDeviceFromRow(row);
            var libraryFile = GetLibraryFileFromRow(row);
            (DeviceFile? deviceFile, var _) = m_controller.GetDeviceFileAndDefaultConfig(libraryFile, device);
            foreach (XJEaseFunctionProperties function in deviceFile.GetSuggestedFunctions())
            {
                yield return function.ToDeviceTestFunction(device.ToDeviceRef());
            }
        }
        #endregion


        #region Get From Grid
        private DeviceDescriptor GetDeviceFromRow(int row)
        {
            // The device is the tag of the reference cell, set by the model the controller builds.
            var device = m_devicesGridPanel.Grid.GetCellTag<DeviceDescriptor>(row, ReferenceColumn);
            return device;
        }

        private LibraryFile? GetLibraryFileFromRow(int row)
        {
            return GetTagFromValueTypedControlItem<LibraryFile>(row, DefinitionColumn);
        }

        private DeviceFile? GetDeviceFileFromRow(int row)
        {
            // The device file is tagged onto the definition cell by SetDefaultConfigurationState.
            return m_devicesGridPanel.Grid.GetCellTag<DeviceFile>(row, DefinitionColumn);
        }

        private LogicDeviceType? GetLogicTypeFromRow(int row)
        {
            return GetTagFromValueTypedControlItem<LogicDeviceType>(row, DefinitionColumn);
        }

        private IEnumerable<ConfigValue>? GetConfigFromRow(int row)
        {
            return m_devicesGridPanel.Grid.GetCellTag<IEnumerable<ConfigValue>>(row, ConfigColumn);
        }

        private LogicFootPrint? GetLogicFootPrintFromRow(int row)
        {
            return GetTagFromValueTypedControlItem<LogicFootPrint>(row, ConfigColumn);
        }

        /// <summary>
        /// Returns the default when the cell is missing, its editor is not a combo, or its value is
        /// not a TypedControlItem of T.
        /// </summary>
        private T? GetTagFromValueTypedControlItem<T>(int row, int column, T? defaultReturnValue = default)
        {
            ComboBox? editor = GetEditor(row, column);
            if (editor?.Control?.Value is not TypedControlItem<T> item)
            {
                return defaultReturnValue;
            }

            return item.Tag;
        }

        private ComboBox? GetEditor(int row, int column)
        {
            return m_devicesGridPanel.Grid[row, column]?.Editor as ComboBox;
        }

        private CheckBox GetAssignCheckbox(int row)
        {
            // The as-cast gives null if the Assign column holds something other than a checkbox.
            return m_devicesGridPanel.Grid[row, AssignColumn] as CheckBox;
        }
        #endregion


        #region Configuration

        /// <summary>
        /// Enabled when the first selected row has a device file and a config tag and every other
        /// selected row uses a device file with an equal path. Example: three rows sharing one file
        /// enable it; a fourth with a different file disables it.
        /// </summary>
        private void SetConfigureButtonState()
        {
            bool canBeConfigured = false;
            var selectedRows = m_devicesGridPanel.Grid.GetSelectedRowIndexes();
            if (selectedRows.Length > 0)
            {
                int row = selectedRows[0];
                var deviceFile = GetDeviceFileFromRow(row);
                var config = GetConfigFromRow(row);
                if (deviceFile != null && config != null)
                {
                    canBeConfigured = true;
                    foreach (var otherRow in selectedRows.Skip(1))
                    {
                        var otherDeviceFile = GetDeviceFileFromRow(otherRow);
                        if (otherDeviceFile == null || !deviceFile.FileName.PathsEqual(otherDeviceFile.FileName))
                        {
                            canBeConfigured = false;
                            break;
                        }
                    }
                }
            }
            m_buttonConfiguration.Enabled = canBeConfigured;
        }

        /// <summary>
        /// Opens one dialog for all selected rows, described by the first row's device file, and on
        /// OK writes each device's values back into its row.
        /// </summary>
        private void EditDeviceConfiguration()
        {
            var selectedRow = m_devicesGridPanel.Grid.GetSelectedRowIndexes();

            if (selectedRow.Length == 0)
            {
                return;
            }

            // Lazy sequence, read when the dialog enumerates it.
            var devices = selectedRow.Select(r => GetDeviceFromRow(r));
            int firstRow = selectedRow[0];
            var deviceFile = GetDeviceFileFromRow(firstRow);

            // The using disposes the dialog when the method returns, whether or not OK was
            // pressed.
            using var dialog = m_deviceConfigDialogFactory(this).Unwrap();
            dialog.Populate(devices, deviceFile);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                foreach (int row in selectedRow)
                {
                    var device = GetDeviceFromRow(row);
                    SetConfiguration(row, device, dialog.GetDeviceConfigValues(device));
                }
            }
        }

        /// <summary>
        /// Rebuilds a Test row's config cell after its definition changes. Without a library file
        /// the config cell is removed; otherwise the device file and default configuration are
        /// loaded and the device file is tagged onto the definition cell.
        /// </summary>
        private void SetDefaultConfigurationState(CellContext sender)
        {
            int row = sender.Position.Row;
            Grid? grid = sender.Grid as Grid;

            // Assigning a new Cell replaces the old one with its controllers, so the double-click
            // controller and tag are attached after this runs.
            void CreateConfigCell(string text, bool isComplete)
            {
                grid[row, ConfigColumn] = new Cell(text)
                {
                    View = isComplete ? m_completeView : m_incompleteView
                };
            }

            LibraryFile? file = GetTagFromValueTypedControlItem<LibraryFile>(row, DefinitionColumn);
            if (file == null)
            {
                grid[row, ConfigColumn] = null;
                return;
            }
            var device = GetDeviceFromRow(sender.Position.Row);
            (DeviceFile? deviceFile, ConfigValueCollection? config) = m_controller.GetDeviceFileAndDefaultConfig(file, device);
            grid[row, DefinitionColumn].Tag = deviceFile;
            if (deviceFile?.Configuration?.Any() == true)
            {
                // A non-empty default configuration is shown as Set or Not Complete depending on
                // CheckDevice.
                if (config.Any())
                {
                    bool configNowValid = config.CheckDevice(device) == null;
                    CreateConfigCell(configNowValid ? ConfigSet : ConfigNotComplete, configNowValid);
                }
                else
                {
                    // An empty default gets a new collection seeded from the device file's
                    // configuration entries, so later edits in SetConfiguration have a collection
                    // to update.
                    CreateConfigCell(ConfigNotSet, false);
                    config = new ConfigValueCollection();
                    config.UpdateDeviceFile(device.Reference, deviceFile.Configuration);
                }

                grid[row, ConfigColumn].AddController(m_doubleClickConfigController);
                grid[row, ConfigColumn].Tag = config;
            }
            else
            {
                // A device file without configuration entries leaves no config cell, so nothing
                // can be double-clicked.
                grid[sender.Position.Row, ConfigColumn] = null;
            }

            InvalidateCell(row, ConfigColumn);
        }

        /// <summary>
        /// Requires a Cell in the config column; the tagged collection is updated for this device
        /// reference, then the text and colour are chosen in this order: empty gives Not Set, a
        /// CheckDevice problem gives Not Complete, otherwise Set.
        /// </summary>
        private void SetConfiguration(int row, DeviceDescriptor device, IEnumerable<ConfigValue>? configuration)
        {
            if (m_devicesGridPanel.Grid.GetCell(row, ConfigColumn) is not Cell configCell)
            {
                throw new InvalidOperationException("Attempted to set configuration on a device row without a config cell.");
            }
            void SetCell(string text, IView view)
            {
                configCell.Value = text;
                configCell.View = view;
            }

            var config = configCell.Tag as ConfigValueCollection;
            config.UpdateDeviceConfig(device.Reference, configuration);
            if (config.IsEmpty)
            {
                SetCell(ConfigNotSet, m_incompleteView);
            }
            else if (config.CheckDevice(device) != null)
            {
                SetCell(ConfigNotComplete, m_incompleteView);
            }
            else
            {
                SetCell(ConfigSet, m_completeView);
            }
        }
        #endregion


        #region Row Count / Cell Checking

        /// <summary>
        /// Returns false as soon as any ticked Test row has a collection that CheckDevice rejects;
        /// rows without a collection tag count as set.
        /// </summary>
        public bool AllAssigningTestDeviceConfigSet()
        {
            foreach (var row in GetAssignableRowIndexes())
            {
                if (GetRowType(row) == AssignAsType.Test)
                {
                    DeviceDescriptor device = GetDeviceFromRow(row);
                    if (GetConfigFromRow(row) is ConfigValueCollection config && config.CheckDevice(device) != null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private IEnumerable<int> GetAssignableRowIndexes()
        {
            // Yields the indexes of ticked device rows, skipping the header row.
            for (int r = 1; r < m_devicesGridPanel.Grid.RowsCount; r++)
            {
                if (IsRowAssignable(r))
                {
                    yield return r;
                }
            }
        }

        private bool IsRowAssignable(int row)
        {
            var checkbox = GetAssignCheckbox(row);
            // A checkbox with no value counts as unticked.
            return checkbox.Checked.GetValueOrDefault(); // assuming assignment can only be done editing the checkbox
        }

        #endregion


        #region GridCell Modifiers

        /// <summary>
        /// A combo cell with no selected index shows the placeholder in the yellow view; any other
        /// cell gets the normal combo view.
        /// </summary>
        private void SetSelectValueMessage(CellContext sender)
        {
            bool IsComboBoxWithNothingSelected()
            {
                ComboBox? comboBox = sender.Cell.Editor as ComboBox;
                return comboBox != null && comboBox.Control.SelectedIndex < 0;
            }

            if (IsComboBoxWithNothingSelected())
            {
                sender.Value = SelectValueString;
                sender.Cell.View = m_incompleteComboView;
                return;
            }

            sender.Cell.View = m_completeComboView;
        }

        /// <summary>
        /// Fills the footprint combo in the config column after a logic type is chosen in the
        /// definition column. Without a device or logic type the footprint cell is locked.
        /// </summary>
        private void SetFootprints(CellContext sender)
        {
            int row = sender.Position.Row;
            var logicTypeChosen = GetLogicTypeFromRow(row);
            var device = GetDeviceFromRow(row);
            var footPrintCell = sender.Grid.GetCell(row, ConfigColumn);

            if (device == null || logicTypeChosen == null)
            {
                footPrintCell.Editor.EnableEdit = false;
                return;
            }

            var footprints = m_controller.GetFootprints(device, logicTypeChosen)
                                         .Select(fp => new TypedControlItem<LogicFootPrint>(fp.Key, fp))
                                         .ToArray();

            // Addresses the config column, one to the right of the definition cell that raised the
            // change.
            var updatedSelection = new CellContext(sender.Grid,
                new Position(sender.Position.Row, sender.Position.Column + 1));
            ComboBox box = footPrintCell.Editor as ComboBox;
            // The selection is cleared before the new footprint list is installed.
            box.Control.SelectedIndex = -1;
            box.UseCellViewProperties = true;
            box.StandardValues = footprints;

            // Counts pin-outs that use at least one offered footprint. Example: footprints A and B
            // with pin-outs {A} and {B} gives 2, so the placeholder is shown; a single pin-out {A,
            // B} gives 1, so the first footprint is selected; 0 clears the cell.
            switch (logicTypeChosen.PinOuts.Count(po => footprints.Any(fp => po.FootPrints.Contains(fp.Tag))))
            {
                case 0:
                    updatedSelection.Value = null;
                    break;
                case 1:
                    box.Control.SelectedIndex = 0;
                    updatedSelection.Value = box.StandardValueAtIndex(0);
                    break;
                default:
                    updatedSelection.Value = SelectValueString;
                    break;
            }

            // The footprint cell stays editable only when there is at least one footprint.
            footPrintCell.Editor.EnableEdit = footprints.Length > 0;
        }

        #endregion


        #region Library Functions

        /// <summary>
        /// Returns null unless exactly one row is selected.
        /// </summary>
        private LibraryFile? GetLibraryFileInSelectedRow()
        {
            var rows = m_devicesGridPanel.Grid.GetSelectedRowIndexes();
            if (rows.Length != 1)
            {
                return null;
            }
            var row = rows[0];

            return GetLibraryFileFromRow(row);
        }

        /// <summary>
        /// Shows the browser's details for the single selected row's library file; does nothing
        /// when there is none.
        /// </summary>
        private void ShowSelectedDeviceDetails()
        {
            var libraryFile = GetLibraryFileInSelectedRow();
            if (libraryFile == null)
            {
                return;
            }

            IEnumerable<IEnumerable<IGridCell>> details = m_libraryBrowserController.GetFileDetails(libraryFile);
            using var dialog = m_libraryFileDetailsDialogFactory().Unwrap();
            dialog.Populate(libraryFile.FileName, details);
            dialog.ShowDialog(this);
        }
        #endregion


        #region BOM Info

        /// <summary>
        /// Assumes the grid model has already been set
        /// </summary>
        private void UpdateReferenceWithBomInfo()
        {
            // Starts at 1 to leave the header text alone.
            for (int row = 1; row < m_devicesGridPanel.Grid.Rows.Count; row++)
            {
                UpdateDeviceReferenceText(row);
            }

            m_devicesGridPanel.Grid.AutoSizeCells();
        }
        #endregion

        #region Event Handlers
        private void m_comboBoxDisplayOptions_SelectedIndexChanged(object? sender, EventArgs e)
        {
            // Reference texts are rebuilt immediately with the newly chosen BOM field.
            BomInfoToDisplay = m_comboBoxDisplayOptions.SelectedField;
            UpdateReferenceWithBomInfo();
        }

        /// <summary>
        /// Regenerates suggestions for the newly picked library; skipped while m_libraryName is
        /// still null during initial filling and when the same library is picked again.
        /// </summary>
        private async void m_libraryComboBox_SelectedIndexChangedAsync(object? sender, EventArgs e)
        {
            string name = m_libraryComboBox.ComboBox.SelectedItem as string;
            if (m_libraryName != null && m_libraryName != name)
            {
                m_libraryName = name;
                await GenerateSuggestionsAsync(new Progress<int>());
            }
        }

        /// <summary>
        /// Show and select the row that the user clicks on when clicking with the RMB
        /// </summary>
        private void m_devicesGrid_MouseDown(object? sender, MouseEventArgs e)
        {
            Position location = m_devicesGridPanel.Grid.PositionAtPoint(e.Location);
            if (e.Button == MouseButtons.Right && location != Position.Empty)
            {
                // Clearing the selection first makes a right-click select only the clicked row,
                // and the resulting selection change refreshes the buttons and view menu.
                m_devicesGridPanel.Grid.Selection.ResetSelection(false);
                m_devicesGridPanel.Grid.Selection.SelectCell(location, true);
            }
        }

        private void m_contextMenuStrip_Opening(object? sender, CancelEventArgs e)
        {
            var location = m_devicesGridPanel.Grid.PositionAtPoint(m_devicesGridPanel.Grid.PointToClient(Cursor.Position));
            // Right-clicking the header or empty space shows no context menu.
            if (location == Position.Empty || location.Row == 0)
            {
                e.Cancel = true;
            }
        }

        private void m_buttonDetails_Click(object? sender, EventArgs e)
        {
            ShowSelectedDeviceDetails();
        }

        private void m_detailsToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            ShowSelectedDeviceDetails();
        }

        private void GridSelectionChanged(object? sender, RangeRegionChangedEventArgs e)
        {
            // This crashes the form designer, so only want to run this code otherwise
            if (!Melmelia.InDesignMode)
            {
                SetButtonStates();
            }
        }

        /// <summary>
        /// Unticks every row, whether or not its checkbox is locked.
        /// </summary>
        private void noneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearAssignment();
        }

        private void allDevicesToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            AssignAll();
        }

        /// <summary>
        /// Each "Only ..." entry first unticks everything, then ticks the unlocked rows of one
        /// type.
        /// </summary>
        private void onlyTestDevicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearAssignment();
            AssignType(AssignAsType.Test);
        }

        private void onlyPassiveDevicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearAssignment();
            AssignType(AssignAsType.Passive);
        }

        private void onlyLogicDevicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearAssignment();
            AssignType(AssignAsType.Logic);
        }


        private void m_onlyUnfittedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearAssignment();
            AssignType(AssignAsType.Unfitted);
        }

        private void m_onlyIgnoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearAssignment();
            AssignType(AssignAsType.Ignored);
        }

        /// <summary>
        /// Only the values change; locked boxes stay locked.
        /// </summary>
        private void ClearAssignment()
        {
            foreach (var box in AllCheckboxes())
            {
                box.Value = false;
            }
        }

        private void AssignAll()
        {
            CheckAssignableCheckBoxes(AllCheckboxes());
        }

        private void AssignType(AssignAsType type)
        {
            CheckAssignableCheckBoxes(AllCheckboxes().Where(b => GetRowType(b.Row.Index) == type));
        }
        /// <summary>
        /// Locked boxes belong to incomplete rows, so they are never ticked here.
        /// </summary>
        private void CheckAssignableCheckBoxes(IEnumerable<CheckBox> boxes)
        {
            foreach (var box in boxes)
            {
                if (box.Editor.EnableEdit)
                {
                    box.Value = true;
                }
            }
        }

        private IEnumerable<CheckBox> AllCheckboxes()
        {
            // Lazy, starting at 1 so the header row is never included.
            for (int r = 1; r < m_devicesGridPanel.Grid.Rows.Count; r++)
            {
                yield return GetAssignCheckbox(r);
            }
        }

        private void ButtonConfigurationClick(object sender, EventArgs e)
        {
            // Same dialog as double-clicking a config cell, for the current selection.
            EditDeviceConfiguration();
        }
    }
    #endregion
}
