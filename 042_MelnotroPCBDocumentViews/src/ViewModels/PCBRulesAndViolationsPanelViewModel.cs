/*
 * Drives a panel that shows a PCB board's rule classes, rules, active violations and waived
 * violations as four linked grids, and highlights, zooms, edits, runs DRC and waives items on the
 * board. A selection change in one grid goes through ProcessListChangeEvent: it refreshes that
 * grid's header, clears selections in the grids below it, refills the next grid from the current
 * selection, and highlights the affected board objects. Board notifications arrive through
 * ReceiveNotification; primitive edits only set the boardHasChanged flag, and the lists are
 * rebuilt later on an idle or update notification, and only while the panel is visible. Commands
 * that change the document run inside PrePostProccessDocumentFor, which needs the process control
 * fetched in InitCommands. The navigation options (mask kind, select, zoom, clear existing) steer
 * every highlight and are read from and written to the application options store.
 */
using System;
using System.Linq;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.Native;


namespace Melnotro.PCB.DocumentViews.ViewModels
{
    public partial class PCBRulesAndViolationsPanelViewModel : Controls.Wpf.NotifyPropertyChangedBase, IServerViewNotificationHandler, IVisibilityHandler, Pcb.Common.IFilterableNotificationHandlers, IDisposable
    {
        #region Initialization
        /// <summary>
        /// Builds every command the view binds to. Commands bound to the `p =&gt;` lambdas ignore
        /// their parameter; the others receive a grid identifier from the view. Also caches the PCB
        /// server's process control, which PrePostProccessDocumentFor uses, so this must run before
        /// any command that edits the document.
        /// </summary>
        void InitCommands()
        {
            this.ApplyCommand = new Controls.Wpf.RelayCommand<object>(p => DoApply());
            this.ClearCommand = new Controls.Wpf.RelayCommand<object>(p => DoClear());
            this.MagnifyCommand = new Controls.Wpf.RelayCommand<object>(p => DoMagnify());
            this.SelectAllCommand = new Controls.Wpf.RelayCommand<object>(DoSelectAll);
            this.ClearFilterCommand = new Controls.Wpf.RelayCommand<object>(DoClearFilter);
            this.ReportCommand = new Controls.Wpf.RelayCommand<object>(DoReport);
            this.PropertiesCommand = new Controls.Wpf.RelayCommand<object>(DoProperties);
            this.RunDrcRuleClassCommand = new Controls.Wpf.RelayCommand<object>(p => DoRunDrcRuleClass());
            this.ClearViolationForRuleClassCommand = new Controls.Wpf.RelayCommand<object>(p => DoClearViolationForRuleClass());
            this.RunDrcRuleCommand = new Controls.Wpf.RelayCommand<object>(p => DoRunDrcRule());
            this.ClearViolationForRuleCommand = new Controls.Wpf.RelayCommand<object>(p => DoClearViolationForRule());
            this.ZoomSelectedCommand = new Controls.Wpf.RelayCommand<object>(p => DoZoomSelected());
            this.WaiveViolationsCommand = new Controls.Wpf.RelayCommand<object>(p => DoWaiveViolations());
            this.UnwaiveViolationsCommand = new Controls.Wpf.RelayCommand<object>(p => DoUnwaiveViolations());
            this.RowDoubleClickCommand = new Controls.Wpf.RelayCommand<object>(DoRowDoubleClick);
            this.SelectionChangedCommand = new Controls.Wpf.RelayCommand<object>(DoSelectionChanged);
            this.processControl = DXP.GlobalVars.Client.GetServerModuleByName("PCB").GetProcessControl();
        }

        /// <summary>
        /// GetTechnologySets returns a comma-separated list of names. IsCylelorViewerOn becomes
        /// true only when one element matches "Cylelor_Viewer" exactly. A null result makes the
        /// nullable Any() null, and GetValueOrDefault turns that into false.
        /// </summary>
        void SetVisibilityMenuItems()
        {
            uint Count = 0;
            string[] propertyArray = DXP.GlobalVars.Client.GetTechnologySets(ref Count)?.Split(',');
            IsCylelorViewerOn = (propertyArray?.Any(element => element == "Cylelor_Viewer")).GetValueOrDefault();
        }
        #endregion

        #region Visibility Handler methods
        /// <summary>
        /// Repeated calls with the same value do nothing. Becoming visible runs Notify_UpdateViews,
        /// which rebuilds the lists if the board changed while the panel was hidden.
        /// </summary>
        public void VisibleChanged(bool value)
        {
            if (visible == value)
                return;

            visible = value;
            if (visible)
                Notify_UpdateViews();
        }

        public void DoAction() { }
        #endregion

        #region Events Handlers
        /// <summary>
        /// The graphical view captured here must be non-null for highlighting, zooming and the edit
        /// dialogs to do anything. Filling the rule class list then fills the rule list through
        /// FillRuleList.
        /// </summary>
        public void OnViewLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            graphicalInterface = pcbBoard.GetState_GraphicalView() as GraphicalInterface.IPCBGraphicalViewInterface;

            FillRuleClassList();
        }

        /// <summary>
        /// Reapplies the highlight to whichever grid was selected or highlighted most recently; it
        /// does nothing until some grid has set LastCollection.
        /// </summary>
        void DoApply()
        {
            if (LastCollection != null)
                HighlightCurrentObjects(LastCollection);
        }

        void DoClear()
        {
            pcbBoard.Navigate_Clear();
        }

        void DoMagnify()
        {
            pcbBoard.GetState_UIManager().RunZoomControl(graphicalInterface, string.Empty);
        }

        /// <summary>
        /// Reads 0 when no workspace is attached. The setter ignores writes without a workspace and
        /// calls the workspace only when the value actually differs.
        /// </summary>
        public int ZoomPrecision
        {
            get
            {
                return ((workspace != null) ? workspace.DM_NavigationZoomPrecision() : 0);
            }

            set
            {
                if (workspace == null)
                    return;

                if (value != ZoomPrecision)
                    workspace.DM_SetNavigationZoomPrecision(value);
            }
        }

        /// <summary>
        /// The parameter is the grid name as text, parsed into GridTypes; Enum.Parse throws for a
        /// name that is not a GridTypes member. Each branch replaces the selection with every row
        /// and then runs the same cascade as a manual selection change, so child grids are refilled
        /// and the board is highlighted.
        /// </summary>
        void DoSelectAll(object parameter)
        {
            if (parameter == null)
                return;

            switch ((Models.GridTypes)Enum.Parse(typeof(Models.GridTypes), parameter.ToString()))
            {
                case Models.GridTypes.RuleClasses:
                    SelectedRuleClasses.Clear();
                    RuleKindList.ForEach(ruleClass => SelectedRuleClasses.Add(ruleClass));
                    ProcessListChangeEvent(RuleKindList);
                    OnPropertyChanged("SelectedRuleClasses");
                    break;
                case Models.GridTypes.Rules:
                    SelectedRules.Clear();
                    RuleList.ForEach(rule => SelectedRules.Add(rule));
                    ProcessListChangeEvent(RuleList);
                    OnPropertyChanged("SelectedRules");
                    break;
                case Models.GridTypes.Violations:
                    SelectedViolations.Clear();
                    ViolationList.ForEach(violation => SelectedViolations.Add(violation));
                    ProcessListChangeEvent(ViolationList);
                    OnPropertyChanged("SelectedViolations");
                    break;
                case Models.GridTypes.WaivedViolations:
                    SelectedWaivedViolations.Clear();
                    WaivedViolationList.ForEach(violation => SelectedWaivedViolations.Add(violation));
                    ProcessListChangeEvent(WaivedViolationList);
                    OnPropertyChanged("SelectedWaivedViolations");
                    break;
            }
        }

        void DoClearFilter(object parameter)
        {
            pcbBoard.Navigate_Clear();
        }

        /// <summary>
        /// Only the rule class and rule grids produce reports; other grid names are accepted and
        /// ignored.
        /// </summary>
        void DoReport(object parameter)
        {
            if (parameter == null)
                return;

            switch ((Models.GridTypes)Enum.Parse(typeof(Models.GridTypes), parameter.ToString()))
            {
                case Models.GridTypes.RuleClasses:
                    CreateReport(RuleKindList);
                    break;
                case Models.GridTypes.Rules:
                    CreateReport(RuleList);
                    break;
            }
        }

        /// <summary>
        /// item starts as a plain object, not null. For a grid without a branch (rule classes) it
        /// stays a non-primitive and fails the type test, so nothing opens. An empty selection
        /// yields null and is skipped the same way.
        /// </summary>
        void DoProperties(object parameter)
        {
            object item = new object();

            if (parameter != null)
            {
                switch ((Models.GridTypes)Enum.Parse(typeof(Models.GridTypes), parameter.ToString()))
                {
                    case Models.GridTypes.Rules:
                        item = selectedRule?.Data;
                        break;
                    case Models.GridTypes.Violations:
                        item = selectedViolation?.Data;
                        break;
                    case Models.GridTypes.WaivedViolations:
                        item = selectedWaivedViolation?.Data;
                        break;
                }

                if (item != null && item is RT_PCB.IPCB_Primitive)
                {
                    RT_PCB.IPCB_Primitive selectedPrimitive = (item as RT_PCB.IPCB_Primitive);

                    // Drawing of the primitive is turned off while its property dialog runs. The
                    // finally block re-enables it and invalidates it again, so it is redrawn even
                    // if the dialog throws.
                    PrePostProccessDocumentFor(() =>
                    {
                        selectedPrimitive.SetState_EnableDraw(false);

                        try
                        {
                            pcbBoard.ViewManager_GraphicallyInvalidatePrimitive(selectedPrimitive);

                            pcbBoard.ViewManager_UpdateWindows();

                            if (graphicalInterface != null)
                                (selectedPrimitive as PCBInterfaces.IPCB_Primitive3)?.Import_FromUser(graphicalInterface);
                        }
                        finally
                        {
                            selectedPrimitive.SetState_EnableDraw(true);
                            pcbBoard.ViewManager_GraphicallyInvalidatePrimitive(selectedPrimitive);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Both rule-class commands take the rule set built from the selected classes; selecting
        /// the board entry selects every rule.
        /// </summary>
        void DoRunDrcRuleClass()
        {
            PrePostProccessDocumentFor(() =>
            {
                var ruleSet = GetRuleSetFromSelectedRuleClasses();
                pcbBoard.RunViolationReportForRuleSet(ref ruleSet);
                Notify_UpdateViews();
            });
        }

        void DoClearViolationForRuleClass()
        {
            PrePostProccessDocumentFor(() =>
            {
                var ruleSet = GetRuleSetFromSelectedRuleClasses();
                pcbBoard.ClearViolationsForRuleSet(ref ruleSet);
                Notify_UpdateViews();
            });
        }

        /// <summary>
        /// Does nothing when no rule is selected. Otherwise it passes both the set of rule kinds
        /// and the exact rule objects, so only the chosen rules are checked and not every rule of
        /// those kinds.
        /// </summary>
        void DoRunDrcRule()
        {
            RT_PCB.TRuleSet ruleSet = new RT_PCB.TRuleSet();
            var toCheckRules = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();

            if (SelectedRules != null && SelectedRules.Count > 0)
            {
                PrePostProccessDocumentFor(() =>
                {
                    foreach (var rule in SelectedRules)
                    {
                        toCheckRules.Add(rule.Data);
                        ruleSet.Set(rule.Data.GetState_RuleKind());
                    }
                    pcbBoard.RunViolationReportForRuleSet(ref ruleSet, toCheckRules.AsInterfaceList());
                });
            }
        }

        /// <summary>
        /// Mirrors DoRunDrcRule: the same kind set and rule list are built, then existing
        /// violations for those rules are cleared and the views refreshed.
        /// </summary>
        void DoClearViolationForRule()
        {
            RT_PCB.TRuleSet ruleSet = new RT_PCB.TRuleSet();
            var toCheckRules = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
            
            if (SelectedRules != null && SelectedRules.Count > 0)
            {
                PrePostProccessDocumentFor(() =>
                {
                    foreach (var rule in SelectedRules)
                    {
                        toCheckRules.Add(rule.Data);
                        ruleSet.Set(rule.Data.GetState_RuleKind());
                    }
                    pcbBoard.ClearViolationsForRuleSet(ref ruleSet, toCheckRules.AsInterfaceList());
                    Notify_UpdateViews();
                });
            }
        }

        /// <summary>
        /// Zoom is always included. NORMAL adds Clear and MASK adds Mask; any other mask kind zooms
        /// only. The zoom-on-violations state is switched on for the call and reset in the outer
        /// finally, including on the early return when nothing is affected.
        /// </summary>
        void DoZoomSelected()
        {
            if (LastCollection == null || graphicalInterface == null)
                return;

            (pcbBoard as RT_PCB.IPCB_BoardEx)?.SetState_ZoomOnViolations(true);

            try
            {
                var affectedObjects = GetAffectedObjectsList(LastCollection) as PCBInterfaces.IPCB_Group2;

                if ((affectedObjects == null) || (affectedObjects.Container_Count() == 0))
                    return;

                RT_Workspace.THighlightMethodSet highlightMethodSet = new RT_Workspace.THighlightMethodSet();
                highlightMethodSet.Set(RT_Workspace.THighlightMethod.HighlightMethod_Zoom);

                switch (SelectedMaskKind)
                {
                    case xPCBTypes.TNormalMaskDimKind.NORMAL:
                        highlightMethodSet.Set(RT_Workspace.THighlightMethod.HighlightMethod_Clear);
                        break;
                    case xPCBTypes.TNormalMaskDimKind.MASK:
                        highlightMethodSet.Set(RT_Workspace.THighlightMethod.HighlightMethod_Mask);
                        break;
                }

                // Full redraws stay suspended while the group is highlighted and are resumed in
                // finally, so an exception cannot leave the view frozen.
                graphicalInterface.FullRedraws_Suspend();

                try
                {
                    pcbBoard.Navigate_HighlightGroup(affectedObjects, highlightMethodSet, true, false);
                }
                finally
                {
                    graphicalInterface.FullRedraws_Resume();
                }
            }
            finally
            {
                (pcbBoard as RT_PCB.IPCB_BoardEx)?.SetState_ZoomOnViolations(false);
            }
        }

        /// <summary>
        /// Each native violation is changed between BeginModify and EndModify, with EndModify in
        /// finally. A null waivedInfo is what DoUnwaiveViolations passes to remove a waiver. The
        /// board is then marked changed so the next update moves rows between the two violation
        /// lists.
        /// </summary>
        void SetWaivedInfo(IList<Models.Violation> violationList, RT_PCB.IPCB_WaivedViolationInfo waivedInfo)
        {
            foreach (Models.Violation violation in violationList)
            {
                var nativeVio = violation.Data;

                nativeVio.BeginModify();

                try
                {
                    nativeVio.SetState_WaivedInfo(waivedInfo);
                }
                finally
                {
                    nativeVio.EndModify();
                }
            }

            SetBoardHasChanged();
            pcbBoard.ViewManager_UpdateViews();
        }

        /// <summary>
        /// waiveData is filled by the waiver dialog and applied to the selected violations only
        /// when the dialog returns true; if no UI manager is available, nothing happens.
        /// </summary>
        void DoWaiveViolations()
        {
            var uiManager = (DXP.GlobalVars.Client.GetServerModuleByName("PCB") as PCBInterfaces.IPCBServerModule)?.GetState_UIManager();

            if (uiManager == null)
                return;

            RT_PCB.IPCB_WaivedViolationInfo waiveData = null;

            if (uiManager.EditWaivedViolationInfo(ref waiveData))
                SetWaivedInfo(SelectedViolations, waiveData);
        }

        void DoUnwaiveViolations()
        {
            SetWaivedInfo(SelectedWaivedViolations, null);
        }

        /// <summary>
        /// Unlike DoSelectAll, this expects the parameter to be a boxed GridTypes value rather than
        /// its name. Double-clicking a rule class row does nothing.
        /// </summary>
        void DoRowDoubleClick(object parameter)
        {
            switch ((parameter as Models.GridTypes?).Value)
            {
                case Models.GridTypes.Rules:
                    EditRule();
                    break;
                case Models.GridTypes.Violations:
                    EditViolation(SelectedViolation);
                    break;
                case Models.GridTypes.WaivedViolations:
                    EditViolation(SelectedWaivedViolation);
                    break;
            }
        }

        /// <summary>
        /// A parameter that is not a GridTypes value is ignored. After the cascade, the matching
        /// HasSelected* property is raised so bindings on it re-read the selection.
        /// </summary>
        void DoSelectionChanged(object parameter)
        {
            var gridType = parameter as Models.GridTypes?;

            if (!gridType.HasValue)
                return;

            switch (gridType.Value)
            {
                case Models.GridTypes.RuleClasses:
                    ProcessListChangeEvent(RuleKindList);
                    break;
                case Models.GridTypes.Rules:
                    ProcessListChangeEvent(RuleList);
                    OnPropertyChanged("HasSelectedRules");
                    break;
                case Models.GridTypes.Violations:
                    ProcessListChangeEvent(ViolationList);
                    OnPropertyChanged("HasSelectedViolations");
                    break;
                case Models.GridTypes.WaivedViolations:
                    ProcessListChangeEvent(WaivedViolationList);
                    OnPropertyChanged("HasSelectedWaivedViolations");
                    break;
            }
        }
        #endregion

        #region Notification & Command Processing
        /// <summary>
        /// The two type checks are independent, so a notification implementing both interfaces is
        /// handled by both processors.
        /// </summary>
        public void ReceiveNotification(RT_ClientServerInterface.INotification notification)
        {
            if (notification is PCBViewNotificationsInterface.IViewNotification_NoParameter)
                ProcessNotification_NoParameter(notification as PCBViewNotificationsInterface.IViewNotification_NoParameter);

            if (notification is PCBViewNotificationsInterface.IViewNotification_Primitive)
                ProcessNotification_Primitive(notification as PCBViewNotificationsInterface.IViewNotification_Primitive);
        }

        /// <summary>
        /// Each code here must also appear in GetRegisteredViewNotificationCodes; codes that are
        /// not registered are presumably never delivered, and unknown codes fall through silently.
        /// </summary>
        void ProcessNotification_NoParameter(PCBViewNotificationsInterface.IViewNotification_NoParameter notification)
        {
            switch (notification.GetCode())
            {
                case VIEW_NOTIFICATION_FILTER_UPDATE:
                    Notify_FullUpdate();
                    break;
                case VIEW_NOTIFICATION_NEXT_IDLE_EVENT:
                    Notify_UpdateViews();
                    break;
                case VIEW_NOTIFICATION_FILTER_CHANGING:
                    Notify_FilterChanging();
                    break;
                case VIEW_NOTIFICATION_SELECTION_BATCH_CLEAR:
                    Notify_SelectionBatchClear();
                    break;
                case VIEW_NOTIFICATION_UNIT_DISPLAY_CHANGED:
                    Notify_DisplayUnitsChanged();
                    break;
                case VIEW_NOTIFICATION_SETTINGS_WriteIni:
                    Export_ToIni();
                    break;
            }
        }

        void ProcessNotification_Primitive(PCBViewNotificationsInterface.IViewNotification_Primitive primitive)
        {
            switch (primitive.GetCode())
            {
                case VIEW_NOTIFICATION_PRIMITIVE_MODIFIED:
                    Notify_ModifyPrimitive(primitive.GetState_IPCBPrimitive());
                    break;
                case VIEW_NOTIFICATION_PRIMITIVE_ADDED:
                    Notify_AddPrimitive(primitive.GetState_IPCBPrimitive());
                    break;
                case VIEW_NOTIFICATION_PRIMITIVE_DELETED:
                    Notify_DeletePrimitive(primitive.GetState_IPCBPrimitive());
                    break;
            }
        }

        /// <summary>
        /// Added, modified and deleted primitives only set the dirty flag; the lists are rebuilt on
        /// the next idle event rather than once per primitive.
        /// </summary>
        void Notify_AddPrimitive(RT_PCB.IPCB_Primitive primitive)
        {
            SetBoardHasChanged();
        }

        void Notify_ModifyPrimitive(RT_PCB.IPCB_Primitive primitive)
        {
            SetBoardHasChanged();
        }

        void Notify_DeletePrimitive(RT_PCB.IPCB_Primitive primitive)
        {
            SetBoardHasChanged();
        }

        /// <summary>
        /// A FILTER_CHANGING notification sets ignoreNextUpdate, so the first FILTER_UPDATE after
        /// it is swallowed and the flag is reset. While hidden, the update is recorded as pending;
        /// while visible, the lists are rebuilt at once.
        /// </summary>
        void Notify_FullUpdate()
        {
            if (ignoreNextUpdate)
            {
                ignoreNextUpdate = false;
            }
            else if (!visible)
            {
                SetBoardHasChanged();
            }
            else
            {
                SetState_Controls();
            }
        }

        /// <summary>
        /// Trace while hidden with the flag false: nothing is rebuilt, then the flag is set to
        /// true. With the flag true: SetState_Controls does nothing because the panel is hidden,
        /// the flag is cleared, then set again. So a hidden panel always ends dirty and rebuilds
        /// when VisibleChanged(true) calls this.
        /// </summary>
        void Notify_UpdateViews()
        {
            if (boardHasChanged)
            {
                SetState_Controls();
                boardHasChanged = false;
            }
            if (!visible)
            {
                SetBoardHasChanged();
            }
        }

        void Notify_FilterChanging()
        {
            ignoreNextUpdate = true;
        }

        void Notify_SelectionBatchClear()
        {
            ClearChildListsSelection();
        }

        /// <summary>
        /// Violation descriptions depend on display units, so a visible panel rebuilds now and a
        /// hidden one defers the rebuild.
        /// </summary>
        void Notify_DisplayUnitsChanged()
        {
            if (!visible)
            {
                SetBoardHasChanged();
            }
            else
            {
                SetState_Controls();
            }
        }
        #endregion

        #region Auxilliary
        /// <summary>
        /// Returns quietly if the PCB server is unavailable. The selected rule kinds are captured
        /// before the list is cleared so they can be restored afterwards.
        /// </summary>
        void FillRuleClassList()
        {
            var server = DXP.GlobalVars.Client.GetServerModuleByName("PCB") as RT_PCB.IPCB_ServerInterface;

            if (server == null)
                return;

            var existingSelectedRules = GetSelectedRuleClasses();

            RuleKindList.Clear();
            // The first entry stands for the whole board: it has no rule kind and carries the
            // board as Data. GetRuleSetFromSelectedRuleClasses maps it to all rules, and it is the
            // default selection.
            RuleKindList.Add(new Models.RuleClass { RuleKind = null, Data = (object)pcbBoard });
            // Distinct keeps one entry per enum value even if the enum has aliased names. A kind
            // is listed only if the server does not mark it obsolete and the board has at least
            // one rule of it.
            foreach (var rule in Enum.GetValues(typeof(RT_PCB.TRuleKind)).Cast<RT_PCB.TRuleKind>().Distinct())
            {
                if (!(server.IsObsoleteRuleKind((RT_PCB.TRuleKind)rule)) && pcbBoard.SortedRules_Count((RT_PCB.TRuleKind)rule) > 0)
                {
                    var ruleClass = new Models.RuleClass { RuleKind = (RT_PCB.TRuleKind)rule, Data = pcbBoard.SortedRules((RT_PCB.TRuleKind)rule) };
                    RuleKindList.Add(ruleClass);
                }
            }

            PopRuleClassListSelectionSet(RuleKindList, existingSelectedRules);

            SetListTitle(RuleKindList);
            FillRuleList(false);
        }

        /// <summary>
        /// Returns an empty list whenever selectedRuleClass is null, even if SelectedRuleClasses
        /// holds items. The board entry contributes a null kind.
        /// </summary>
        List<RT_PCB.TRuleKind?> GetSelectedRuleClasses()
        {
            List<RT_PCB.TRuleKind?> result = new List<RT_PCB.TRuleKind?>();

            if (selectedRuleClass != null)
            {
                SelectedRuleClasses.ForEach(ruleClass => result.Add(ruleClass.RuleKind));
            }

            return result;
        }

        /// <summary>
        /// Selected kinds are matched by RuleKind, and a null kind matches the board entry. Kinds
        /// no longer on the board are dropped. With no previous selection the first item, the board
        /// entry as filled by FillRuleClassList, is selected.
        /// </summary>
        void PopRuleClassListSelectionSet(ObservableCollection<Models.RuleClass> sourceList, List<RT_PCB.TRuleKind?> selectedItems)
        {
            if (sourceList == null || selectedItems == null || sourceList.Count == 0)
                return;

            if (selectedItems.Count > 0)
            {
                foreach (var ruleKind in selectedItems)
                {
                    Models.RuleClass itemToSelect = sourceList.FirstOrDefault(ruleKindItem => ruleKindItem.RuleKind == ruleKind);
                    if (itemToSelect != null)
                        SelectedRuleClasses.Add(itemToSelect);
                }
            }
            else
            {
                SelectedRuleClasses.Add(sourceList.First());
            }
        }

        /// <summary>
        /// The four grid sources, ordered from parent to child. SetListTitle, FillInChildList and
        /// GetAffectedObjectsList tell grids apart by comparing references with these instances.
        /// </summary>
        public ObservableCollection<Models.RuleClass> RuleKindList { get; }
        public ObservableItemsCollection<Models.Rule> RuleList { get; }
        public Controls.Wpf.ObservableCollectionEx<Models.Violation> ViolationList { get; }
        public Controls.Wpf.ObservableCollectionEx<Models.Violation> WaivedViolationList { get; }

        Models.RuleClass selectedRuleClass;
        /// <summary>
        /// Null is ignored, so this property cannot be cleared. Entries count as equal when they
        /// wrap the same Data reference, so a rebuilt entry for the same class does not switch the
        /// selection or LastCollection.
        /// </summary>
        public Models.RuleClass SelectedRuleClass
        {
            get
            {
                return selectedRuleClass;
            }
            set
            {
                if (value != null)
                {
                    if (selectedRuleClass == null || selectedRuleClass.Data != value.Data)
                    {
                        selectedRuleClass = value;
                        LastCollection = RuleKindList;
                    }
                }
            }
        }

        Models.Rule selectedRule;
        /// <summary>
        /// Compares references, so the same rule model re-assigned does nothing. A change,
        /// including to null, makes the rule grid the target for Apply and Zoom.
        /// </summary>
        public Models.Rule SelectedRule
        {
            get
            {
                return selectedRule;
            }
            set
            {
                if (selectedRule != value)
                {
                    selectedRule = value;
                    LastCollection = RuleList;
                }
            }
        }

        /// <summary>
        /// Computed on every read with no backing field; DoSelectionChanged and SetListTitle raise
        /// its change notification by name.
        /// </summary>
        public bool HasSelectedRules
        {
            get
            {
                return SelectedRules.Any();
            }
        }

        public bool HasSelectedViolations
        {
            get
            {
                return SelectedViolations.Any();
            }
        }

        public bool HasSelectedWaivedViolations
        {
            get
            {
                return SelectedWaivedViolations.Any();
            }
        }

        /// <summary>
        /// Same pattern as SelectedRule: a changed value also sets LastCollection to the grid it
        /// belongs to.
        /// </summary>
        Models.Violation selectedViolation;
        public Models.Violation SelectedViolation
        {
            get
            {
                return selectedViolation;
            }
            set
            {
                if (selectedViolation != value)
                {
                    selectedViolation = value;
                    LastCollection = ViolationList;
                }
            }
        }

        Models.Violation selectedWaivedViolation;
        public Models.Violation SelectedWaivedViolation
        {
            get
            {
                return selectedWaivedViolation;
            }
            set
            {
                if (selectedWaivedViolation != value)
                {
                    selectedWaivedViolation = value;
                    LastCollection = WaivedViolationList;
                }
            }
        }

        /// <summary>
        /// The grid that the most recent selection or highlight came from. Apply, Zoom Selected and
        /// ClearChildListsSelection with no argument act on it.
        /// </summary>
        public IList LastCollection { get; set; }
        /// <summary>
        /// Multi-selection sets bound to the grids. Unlike the single Selected* properties, adding
        /// to them does not update LastCollection.
        /// </summary>
        public ObservableItemsCollection<Models.Rule> SelectedRules { get; set; }
        public ObservableCollection<Models.RuleClass> SelectedRuleClasses { get; set; }
        public ObservableCollection<Models.Violation> SelectedViolations { get; set; }
        public ObservableCollection<Models.Violation> SelectedWaivedViolations { get; set; }

        bool hasWaivedViolations;
        /// <summary>
        /// Set by FillViolationsList after every rebuild, from whether the waived list has any
        /// rows.
        /// </summary>
        public bool HasWaivedViolations
        {
            get
            {
                return hasWaivedViolations;
            }
            set
            {
                Set(ref hasWaivedViolations, value, "HasWaivedViolations");
            }
        }

        /// <summary>
        /// New rules are wrapped in a decorator that holds the document reference before their
        /// display fields are filled.
        /// </summary>
        void AddNewRule(RT_PCB.IPCB_Rule pcbRule)
        {
            Models.RulePrePostProcessDecorator pcbRuleWrapper = new Models.RulePrePostProcessDecorator(pcbDocumentReference) { Data = pcbRule };
            FillRule(pcbRule, pcbRuleWrapper);
            RuleList.Add(pcbRuleWrapper);
        }

        /// <summary>
        /// Rows are matched to native rules by reference. An existing row is refreshed in place, so
        /// its identity and any selection on it survive.
        /// </summary>
        void AddOrUpdateRule(RT_PCB.IPCB_Rule rule)
        {
            Models.Rule existingRule = RuleList.FirstOrDefault(r => r.Data == rule);
            if (existingRule != null)
                FillRule(rule, existingRule);
            else
                AddNewRule(rule);
        }

        /// <summary>
        /// Scope shows both expressions only for kinds in binaryRuleSet; for example, with scopes
        /// "All" and "InNet" a binary rule shows "All - InNet" and a unary rule shows just "All".
        /// RaisePropertyChanged(null) refreshes every bound field of the row.
        /// </summary>
        void FillRule(RT_PCB.IPCB_Rule rule, Models.Rule existingRule)
        {
            existingRule.Name = rule.GetState_Name();
            existingRule.Scope = rule.GetState_Scope1Expression() + ((binaryRuleSet.Any(element => element == rule.GetState_RuleKind())) ? " - " + rule.GetState_Scope2Expression() : string.Empty);
            existingRule.Attributes = rule.GetState_DataSummaryString();
            existingRule.RaisePropertyChanged(null);
        }

        /// <summary>
        /// Change events on both lists are suppressed during the rebuild. The waived list is always
        /// emptied first, and the active list only when clearList is true. Violations come from the
        /// selected rules, or from every rule when none is selected.
        /// </summary>
        void FillViolationsList(bool clearList)
        {
            using (ViolationList.DeclareSuppressChangeEventsBlock())
            using (WaivedViolationList.DeclareSuppressChangeEventsBlock())
            {
                WaivedViolationList.Clear();

                ObservableItemsCollection<Models.Rule> rules = (SelectedRules.Count > 0) ? SelectedRules : RuleList;

                var activeViolations = new List<RT_PCB.IPCB_Violation>();
                var activeWaiverViolations = new List<RT_PCB.IPCB_Violation>();

                if (clearList)
                {
                    ViolationList.Clear();
                    WaivedViolationList.Clear();
                }

                foreach (Models.Rule rule in rules)
                {
                    AddOrUpdateViolationsForRule(rule, activeViolations, activeWaiverViolations, clearList);
                }

                // Prunes rows whose native violation was not reported this pass. Example with
                // clearList false: rows A and B, rules now report B and C, so B is updated, C is
                // added and A is removed. ToList copies the matches before removing from the list
                // being enumerated.
                ViolationList.Where(v => activeViolations.All(nv => nv != v.Data)).ToList().ForEach(v => ViolationList.Remove(v));
                WaivedViolationList.Where(v => activeWaiverViolations.All(nv => nv != v.Data)).ToList().ForEach(v => WaivedViolationList.Remove(v));

                SetListTitle(ViolationList);
                SetListTitle(WaivedViolationList);
            }
            // Runs after the suppression blocks have been disposed, so its notification is not
            // affected by them.
            HasWaivedViolations = WaivedViolationList.Any();
        }

        /// <summary>
        /// With clearList true the lookup is skipped and a new row is always added, because the
        /// caller has already emptied the list.
        /// </summary>
        static void AddOrUpdateViolation(ICollection<Models.Violation> list, RT_PCB.IPCB_Violation nativeViolation, bool clearList)
        {
            Models.Violation violation = clearList ? null : list.FirstOrDefault(d => d.Data == nativeViolation);

            if (violation != null)
            {
                violation.Description = nativeViolation.GetState_DescriptorString();
            }
            else
            {
                list.Add(new Models.Violation { Description = nativeViolation.GetState_DescriptorString(), Data = nativeViolation });
            }
        }

        /// <summary>
        /// Rules that cannot be viewed as a primitive, or have no violations assigned, contribute
        /// nothing. Each native violation is routed by its waived state and also recorded in the
        /// matching list, which FillViolationsList uses for pruning.
        /// </summary>
        void AddOrUpdateViolationsForRule(Models.Rule rule, List<RT_PCB.IPCB_Violation> violations, List<RT_PCB.IPCB_Violation> waivedViolations, bool clearList)
        {
            var pcbObj3 = rule.Data as PCBInterfaces.IPCB_Primitive3;

            if (pcbObj3 == null || !pcbObj3.Violations_IsAssigned())
                return;

            var violationNum = pcbObj3.Violations_Count();
            for (int count = 0; count < violationNum; count++)
            {
                var nativeViolation = pcbObj3.Violations_At(count);
                if (nativeViolation.GetState_IsWaived())
                {
                    AddOrUpdateViolation(WaivedViolationList, nativeViolation, clearList);
                    waivedViolations.Add(nativeViolation);
                }
                else
                {
                    AddOrUpdateViolation(ViolationList, nativeViolation, clearList);
                    violations.Add(nativeViolation);
                }
            }
        }

        /// <summary>
        /// The violation branches raise only their own header and return. The rule class and rule
        /// branches fall through to OnPropertyChanged(null), which refreshes every binding,
        /// including the command headers set without notification.
        /// </summary>
        void SetListTitle(IList list)
        {
            if (list == RuleKindList)
            {
                RuleClassesHeader = string.Format(Properties.Resources.Caption_RuleClasses, RuleKindList.Count, SelectedRuleClasses.Count);
                // The command headers show the class name only for a single selection; with no
                // classes selected they keep their previous text.
                if (SelectedRuleClasses.Count == 1)
                {
                    RunDrcRuleClassCommandHeader = string.Format(Properties.Resources.Command_RunDRCRuleClass, SelectedRuleClasses.First().Name);
                    ClearViolationForRuleClassCommandHeader = string.Format(Properties.Resources.Command_ClearViolationForRuleClass, SelectedRuleClasses.First().Name);
                }
                else if (SelectedRuleClasses.Count > 1)
                {
                    RunDrcRuleClassCommandHeader = Properties.Resources.Command_RunDRCRuleClasses;
                    ClearViolationForRuleClassCommandHeader = Properties.Resources.Command_ClearViolationForRuleClasses;
                }
            }
            if (list == RuleList)
            {
                // The plural suffix is "s" only for more than one rule, so 0 and 1 get none;
                // violations get "s" for 0 or more than 1.
                RulesHeader = string.Format(Properties.Resources.Caption_Rules, RuleList.Count, (RuleList.Count > 1 ? "s" : string.Empty), SelectedRules.Count);
                if (SelectedRules.Count == 1)
                {
                    RunDrcRuleCommandHeader = string.Format(Properties.Resources.Command_RunDRCRule, SelectedRules.First().Name);
                    ClearViolationForRuleCommandHeader = string.Format(Properties.Resources.Command_ClearViolationForRule, SelectedRules.First().Name);
                }
                else
                {
                    RunDrcRuleCommandHeader = Properties.Resources.Command_RunDRCRules;
                    ClearViolationForRuleCommandHeader = Properties.Resources.Command_ClearViolationForRules;
                    OnPropertyChanged("HasSelectedRules");
                }
            }
            if (list == ViolationList)
            {
                ViolationsHeader = string.Format(Properties.Resources.Caption_Violations, ViolationList.Count, ((ViolationList.Count == 0 || ViolationList.Count > 1) ? "s" : string.Empty), SelectedViolations.Count);
                OnPropertyChanged("ViolationsHeader");
                return;
            }
            if (list == WaivedViolationList)
            {
                WaivedViolationsHeader = string.Format(Properties.Resources.Caption_WaivedViolations, WaivedViolationList.Count, SelectedWaivedViolations.Count);
                OnPropertyChanged("WaivedViolationsHeader");
                return;
            }
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Both reports are named after the board's document. Only the rule class report passes a
        /// lambda that supplies the current grid header.
        /// </summary>
        void CreateReport(IList list)
        {
            string reportName = string.Empty;
            if (list == RuleKindList)
            {
                reportName = "PCB Navigator Rule Class Report";
                Pcb.Common.Helpers.ReportOutputTransformation.CreateReportFromItems(RuleKindList, DXP.GlobalVars.Client, (pcbBoard.GetState_ServerWindow() as PCBInterfaces.IPCBDocumentInterface).GetDocumentName(), string.Empty, reportName, p => RuleClassesHeader);
            }
            else
            {
                reportName = "PCB Navigator Rule Report";
                Pcb.Common.Helpers.ReportOutputTransformation.CreateReportFromItems(RuleList, DXP.GlobalVars.Client, (pcbBoard.GetState_ServerWindow() as PCBInterfaces.IPCBDocumentInterface).GetDocumentName(), string.Empty, reportName, null);
            }
        }
        
        /// <summary>
        /// Settings are read from the options section keyed by "#" plus the application key.
        /// Without that key nothing is read. Defaults when a value is missing are mask 0, select
        /// off, clear existing on and zoom on. The stored integer is truncated to a byte before the
        /// enum cast.
        /// </summary>
        void Import_FromIni()
        {
            string archValue = DXP.GlobalVars.Client.GetClientAPI()?.SpecialKey_SoftwareMelnotroAppDXP();
            if (string.IsNullOrEmpty(archValue))
                return;

            var pcbReader = DXP.GlobalVars.Client.GetOptionsManager().GetOptionsReader("cAdvPCB", "#" + archValue);
            SelectedMaskKind = (xPCBTypes.TNormalMaskDimKind)(byte)pcbReader.ReadInteger(pcbSettingsSectionName, MaskControlValueName, 0);
            SelectControl = pcbReader.ReadBoolean(pcbSettingsSectionName, SelectControlValueName, false);
            ClearExistingControl = pcbReader.ReadBoolean(pcbSettingsSectionName, ClearExistingValueName, true);
            ZoomControl = pcbReader.ReadBoolean(pcbSettingsSectionName, ZoomControlValueName, true);

            // The settings properties are plain auto-properties, so an empty property name is
            // raised to refresh every binding at once.
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Runs on the write-settings notification and stores the same four values under the names
        /// Import_FromIni reads.
        /// </summary>
        void Export_ToIni()
        {
            RT_ClientServerInterface.IOptionsWriter pcbkWriter = DXP.GlobalVars.Client.GetOptionsManager().GetOptionsWriter("cAdvPCB");

            if (pcbkWriter == null)
                return;

            pcbkWriter.WriteInteger(pcbSettingsSectionName, MaskControlValueName, (int)SelectedMaskKind);
            pcbkWriter.WriteBoolean(pcbSettingsSectionName, SelectControlValueName, SelectControl);
            pcbkWriter.WriteBoolean(pcbSettingsSectionName, ClearExistingValueName, ClearExistingControl);
            pcbkWriter.WriteBoolean(pcbSettingsSectionName, ZoomControlValueName, ZoomControl);
        }

        void SetBoardHasChanged()
        {
            boardHasChanged = true;
        }

        /// <summary>
        /// Does nothing while hidden; Notify_UpdateViews relies on this to keep the dirty flag set
        /// until the panel is shown.
        /// </summary>
        void SetState_Controls()
        {
            if (visible)
            {
                FillRuleClassList();
                FillViolationsList(true);
            }
        }

        /// <summary>
        /// Clears only the grids below the given one: rule classes clear all three child
        /// selections, rules clear the two violation selections, and the violation grids clear
        /// nothing. Without an argument the last used grid is assumed.
        /// </summary>
        void ClearChildListsSelection(IList list = null)
        {
            if (list == null)
                list = LastCollection;

            if (list == RuleKindList)
            {
                SelectedRules.Clear();
                SelectedViolations.Clear();
                SelectedWaivedViolations.Clear();
            }
            else if (list == RuleList)
            {
                SelectedViolations.Clear();
                SelectedWaivedViolations.Clear();
            }
        }

        /// <summary>
        /// The raw bit storage is allocated before any kind is set. Selecting the board entry
        /// replaces the set with allRules, and the next iteration stops because nothing can be
        /// added. Other entries set the bit of their kind when their Data is a rule list.
        /// </summary>
        RT_PCB.TRuleSet GetRuleSetFromSelectedRuleClasses()
        {
            RT_PCB.TRuleSet ruleSet = new RT_PCB.TRuleSet();
            ruleSet.RawData = new byte[9];

            foreach (var ruleClass in SelectedRuleClasses)
            {
                if (ruleSet.Equals(allRules))
                    break;

                if (ruleClass.Data is RT_PCB.IPCB_Board)
                    ruleSet = allRules;
                else if (ruleClass.Data is rt_basic.IInterfaceList)
                {
                    if (ruleClass.RuleKind.HasValue)
                        ruleSet.Set(ruleClass.RuleKind.Value);
                }
            }

            return ruleSet;
        }

        /// <summary>
        /// The order matters: child selections are cleared before the child list is refilled, so
        /// FillViolationsList sees no stale rule selection. The highlight runs last, against the
        /// refreshed selection.
        /// </summary>
        void ProcessListChangeEvent(IList list)
        {
            SetListTitle(list);
            ClearChildListsSelection(list);
            FillInChildList(list);
            HighlightCurrentObjects(list);
        }

        /// <summary>
        /// Selecting rule classes refills only the rule list here; the violation grids are leaves
        /// and have no child list.
        /// </summary>
        void FillInChildList(IList list)
        {
            if (list == RuleKindList)
            {
                FillRuleList(true);
            }
            else if (list == RuleList)
            {
                FillViolationsList(true);
            }
        }

        /// <summary>
        /// LastCollection is updated even if nothing ends up highlighted. With no affected objects,
        /// the board navigation is cleared only when ClearExistingControl is on. Otherwise it
        /// either clears the navigation entirely or only the highlights, then highlights using the
        /// mask, select and zoom options.
        /// </summary>
        void HighlightCurrentObjects(IList list)
        {
            if (list == null || graphicalInterface == null)
                return;

            LastCollection = list;

            (pcbBoard as RT_PCB.IPCB_BoardEx)?.SetState_ZoomOnViolations(true);

            try
            {
                var affectedObjects = GetAffectedObjectsList(list) as PCBInterfaces.IPCB_Group2;

                if (affectedObjects == null || affectedObjects.Container_Count() == 0)
                {
                    if (ClearExistingControl)
                        pcbBoard.Navigate_Clear();

                    return;
                }

                var selectedMaskKind = SelectedMaskKind;
                var highlightMethodSet = GetHighlightedSet(selectedMaskKind, SelectControl, ZoomControl);

                graphicalInterface.FullRedraws_Suspend();

                if (ClearExistingControl)
                    pcbBoard.Navigate_Clear();
                else
                    pcbBoard.HighlightManager_Clear();

                pcbBoard.Navigate_HighlightGroup(affectedObjects, highlightMethodSet, ClearExistingControl, selectedMaskKind == xPCBTypes.TNormalMaskDimKind.NORMAL);

                graphicalInterface.FullRedraws_Resume();
            }
            finally
            {
                (pcbBoard as RT_PCB.IPCB_BoardEx)?.SetState_ZoomOnViolations(false);
            }
        }

        /// <summary>
        /// Gathers the native objects behind the current selection of the given grid only. Rule
        /// class entries whose Data is not a primitive are skipped. Returns null when nothing was
        /// gathered, and callers treat that like an empty group.
        /// </summary>
        RT_PCB.IPCB_Group GetAffectedObjectsList(IList list)
        {
            RT_InterfaceListAdapter.IInterfaceListAdapter primitives = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();

            if (list == RuleKindList && SelectedRuleClasses.Count > 0)
            {
                foreach (var sRule in SelectedRuleClasses)
                {
                    if (sRule.Data is RT_PCB.IPCB_Primitive)
                        primitives.Add(sRule.Data as RT_PCB.IPCB_Primitive);
                }
            }
            else if (list == RuleList && SelectedRules.Count > 0)
            {
                foreach (var rule in SelectedRules)
                {
                    if (rule.Data != null)
                        primitives.Add(rule.Data);
                }
            }
            else if (list == ViolationList && SelectedViolations.Count > 0)
            {
                foreach (var violation in SelectedViolations)
                {
                    if (violation.Data != null)
                        primitives.Add(violation.Data);
                }
            }
            else if (list == WaivedViolationList && SelectedWaivedViolations.Count > 0)
            {
                foreach (var waivedViolation in SelectedWaivedViolations)
                {
                    if (waivedViolation.Data != null)
                        primitives.Add(waivedViolation.Data);
                }
            }

            return (primitives.GetCount() != 0) ? pcbBoard.Navigate_GetAffectedObjectsList(primitives.AsInterfaceList()) : null;
        }

        /// <summary>
        /// Builds the highlight flags from the options. Example: MASK with select on and zoom off
        /// gives {Select, Mask}; NORMAL with both on gives {Select, Zoom, Clear}.
        /// </summary>
        RT_Workspace.THighlightMethodSet GetHighlightedSet(xPCBTypes.TNormalMaskDimKind maskKind, bool selectCheckBoxChecked, bool zoomCheckBoxChecked)
        {
            RT_Workspace.THighlightMethodSet result = new RT_Workspace.THighlightMethodSet();

            if (selectCheckBoxChecked)
                result.Set(RT_Workspace.THighlightMethod.HighlightMethod_Select);

            if (zoomCheckBoxChecked)
                result.Set(RT_Workspace.THighlightMethod.HighlightMethod_Zoom);

            switch (maskKind)
            {
                case xPCBTypes.TNormalMaskDimKind.NORMAL:
                    result.Set(RT_Workspace.THighlightMethod.HighlightMethod_Clear);
                    break;
                case xPCBTypes.TNormalMaskDimKind.MASK:
                    result.Set(RT_Workspace.THighlightMethod.HighlightMethod_Mask);
                    break;
            }

            return result;
        }

        /// <summary>
        /// The row is first replaced by the result of GetActualizedViolation; a null result or a
        /// missing graphical view skips the edit dialog.
        /// </summary>
        void EditViolation(Models.Violation violation)
        {
            violation = GetActualizedViolation(violation);

            if (violation != null && graphicalInterface != null)
                (violation.Data as PCBInterfaces.IPCB_Primitive3)?.Import_FromUser(graphicalInterface);
        }

        /// <summary>
        /// The rule is put into modify mode before the dialog opens. A confirmed edit ends the
        /// modification and refreshes the rule list in place. A cancelled edit rolls it back and
        /// refreshes the violations without clearing them.
        /// </summary>
        void EditRule()
        {
            Models.Rule objectRule = SelectedRule;

            if (objectRule != null)
            {
                PrePostProccessDocumentFor(() =>
                {
                    objectRule.Data.BeginModify();
                    if (pcbBoard.GetState_UIManager().RunEditSingleRule(IntPtr.Zero, objectRule.Data, pcbBoard, graphicalInterface))
                    {
                        objectRule.Data.EndModify();
                        FillRuleList(false);
                    }
                    else
                    {
                        objectRule.Data.CancelModify();
                        FillViolationsList(false);
                    }
                });
            }
        }

        /// <summary>
        /// PostProcess is in finally, so every PreProcess on the document is paired with a
        /// PostProcess even if the action throws.
        /// </summary>
        void PrePostProccessDocumentFor(Action action)
        {
            processControl.PreProcess(pcbDocumentReference.Document, null);
            try
            {
                action.Invoke();
            }
            finally
            {
                processControl.PostProcess(pcbDocumentReference.Document, null);
            }
        }
        #endregion

        /// <summary>
        /// Only drops the references to the board, view and process control; the lists, selections
        /// and settings keep their contents.
        /// </summary>
        public void Dispose()
        {
            pcbBoard = null;
            graphicalInterface = null;
            processControl = null;
        }

        public int[] GetRegisteredViewNotificationCodes()
        {
            // This set has to match the codes handled in ProcessNotification_NoParameter and
            // ProcessNotification_Primitive.
            return new int[] { VIEW_NOTIFICATION_FILTER_UPDATE,
                               VIEW_NOTIFICATION_NEXT_IDLE_EVENT,
                               VIEW_NOTIFICATION_FILTER_CHANGING,
                               VIEW_NOTIFICATION_SELECTION_BATCH_CLEAR,
                               VIEW_NOTIFICATION_UNIT_DISPLAY_CHANGED,
                               VIEW_NOTIFICATION_SETTINGS_WriteIni,
                               VIEW_NOTIFICATION_PRIMITIVE_MODIFIED,
                               VIEW_NOTIFICATION_PRIMITIVE_ADDED,
                               VIEW_NOTIFICATION_PRIMITIVE_DELETED };
        }

        #region Fields
        /// <summary>
        /// Document that PrePostProccessDocumentFor brackets and that new rule decorators are bound
        /// to.
        /// </summary>
        DXP.ServerDocumentReference pcbDocumentReference;
        PCBInterfaces.IPCB_Board2 pcbBoard;
        RT_Workspace.IWorkspace workspace;
        /// <summary>
        /// Section name for the four navigation settings in both Import_FromIni and Export_ToIni.
        /// </summary>
        string pcbSettingsSectionName;
        /// <summary>
        /// Dirty flag: set by primitive and waiver changes and by hidden-panel updates, cleared by
        /// Notify_UpdateViews.
        /// </summary>
        bool boardHasChanged = false;
        /// <summary>
        /// One-shot flag set by FILTER_CHANGING that makes Notify_FullUpdate skip exactly one
        /// update.
        /// </summary>
        bool ignoreNextUpdate = false;
        /// <summary>
        /// Rule set used when the board entry is selected; GetRuleSetFromSelectedRuleClasses also
        /// compares against it to stop early.
        /// </summary>
        readonly RT_PCB.TRuleSet allRules;
        GraphicalInterface.IPCBGraphicalViewInterface graphicalInterface;
        RT_ClientServerInterface.IProcessControl processControl;
        bool visible;
        /// <summary>
        /// Rule kinds whose scope is shown as two expressions in FillRule.
        /// </summary>
        RT_PCB.TRuleKind[] binaryRuleSet;

        /// <summary>
        /// Value names in the options store; changing them means previously saved settings are no
        /// longer read back.
        /// </summary>
        const string MaskControlValueName = "MaskControl";
        const string SelectControlValueName = "SelectControl";
        const string ClearExistingValueName = "ClearExisting";
        const string ZoomControlValueName = "ZoomControl";

        /// <summary>
        /// Notification codes compared against GetCode() and registered in
        /// GetRegisteredViewNotificationCodes; the values must match what the notification source
        /// sends.
        /// </summary>
        const int VIEW_NOTIFICATION_PRIMITIVE_ADDED = 0;
        const int VIEW_NOTIFICATION_PRIMITIVE_DELETED = 1;
        const int VIEW_NOTIFICATION_PRIMITIVE_MODIFIED = 2;
        const int VIEW_NOTIFICATION_FILTER_UPDATE = 4;
        const int VIEW_NOTIFICATION_FILTER_CHANGING = 5;
        const int VIEW_NOTIFICATION_NEXT_IDLE_EVENT = 42;
        const int VIEW_NOTIFICATION_SELECTION_BATCH_CLEAR = 47;
        const int VIEW_NOTIFICATION_UNIT_DISPLAY_CHANGED = 52;
        const int VIEW_NOTIFICATION_SETTINGS_WriteIni = 61;
        #endregion

        #region Navigation Settings
        /// <summary>
        /// Navigation options read on every highlight. Setting them raises no change notification
        /// by itself.
        /// </summary>
        public List<xPCBTypes.TNormalMaskDimKind> MaskKinds { get; }
        public xPCBTypes.TNormalMaskDimKind SelectedMaskKind { get; set; }
        public bool SelectControl { get; set; }
        public bool ZoomControl { get; set; }
        public bool ClearExistingControl { get; set; }
        public bool IsCylelorViewerOn { get; set; }
        #endregion

        #region Commands
        /// <summary>
        /// Assigned once in InitCommands; until it runs, these are null.
        /// </summary>
        public ICommand ApplyCommand { get; private set; }
        public ICommand ClearCommand { get; private set; }
        public ICommand MagnifyCommand { get; private set; }
        public ICommand SelectAllCommand { get; private set; }
        public ICommand ClearFilterCommand { get; private set; }
        public ICommand ReportCommand { get; private set; }
        public ICommand PropertiesCommand { get; private set; }
        public ICommand RunDrcRuleClassCommand { get; private set; }
        public ICommand ClearViolationForRuleClassCommand { get; private set; }
        public ICommand RunDrcRuleCommand { get; private set; }
        public ICommand ClearViolationForRuleCommand { get; private set; }
        public ICommand ZoomSelectedCommand { get; private set; }
        public ICommand WaiveViolationsCommand { get; private set; }
        public ICommand UnwaiveViolationsCommand { get; private set; }
        public ICommand RowDoubleClickCommand { get; private set; }
        public ICommand SelectionChangedCommand { get; private set; }
        #endregion

        #region Panel Caption Strings
        /// <summary>
        /// Written by SetListTitle, which raises the change notification after setting them.
        /// </summary>
        public string RuleClassesHeader { get; private set; }
        public string RulesHeader { get; private set; }
        public string ViolationsHeader { get; private set; }
        public string WaivedViolationsHeader { get; private set; }
        public string RunDrcRuleClassCommandHeader { get; private set; }
        public string ClearViolationForRuleClassCommandHeader { get; private set; }
        public string RunDrcRuleCommandHeader { get; private set; }
        public string ClearViolationForRuleCommandHeader { get; private set; }
        #endregion
    }
}
