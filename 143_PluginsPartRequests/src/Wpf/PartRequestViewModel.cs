/*
 * A view model that lists part requests for one vault in a paged grid and lets the user add, edit,
 * close and export them through a task service. A request is created or edited in the properties
 * dialog, written back to the task service, and then the local Items collection is patched
 * directly instead of being fully reloaded. The patch only happens when the result still matches
 * the current filter (open-only unless ShowFinished), which keeps RequestsAmount in step with what
 * the grid shows. Custom task states, the component-type tags and a shared row icon are fetched
 * lazily and cached in fields that many methods read. Header buttons and the per-row context menu
 * are built from those states, from user feature checks and from server settings.
 */
namespace Plugins.PartRequests.Wpf
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Melnotro.Controls.Wpf;
    using Melnotro.Controls.Wpf.ColumnSettings;
    using DXP;
    using VaultExplorer.Common.Entities.Common;
    using VaultExplorer.Common.Entities.SDK;
    using VaultExplorer.Common.EventArguments;
    using VaultExplorer.Common.Interfaces.DynamicButtons;
    using VaultExplorer.Common.Managers;
    using Newtonsoft.Json;
    using VaultExplorer.Common.Utils;
    using VaultExplorer.Common.Interfaces;
    using VaultExplorer.Common.Wpf.Commands;
    using VaultExplorer.Common.Wpf.Utils;
    using VaultExplorer.Common.Wpf.ViewModels;
    using VaultExplorer.Common.Wpf.ViewModels.Buttons;
    using VaultExplorer.Common.Wpf.ViewModels.MenuItems;
    using VaultExplorer.Common.Classes;
    using VaultExplorer.Common.Wpf.Classes;
    using Properties;

    public class PartRequestViewModel : AbstractTasksFolderViewModel<PartRequestTaskItem>, IPartRequestDataProvider
    {
        /// <summary>
        /// Read by SetStateImpl and SelectColumnsImpl, which both pass it to
        /// ApplyColumnsVisibility.
        /// </summary>
        private readonly string[] defaultVisibleColumns;
        private readonly ICommand editRequestMenuItemCommand;
        private readonly ICommand createComponentCommand;
        private readonly ICommand exportDataCommand;
        private readonly ICommand newRequestCommand;
        private readonly ICommand closeCommand;

        /// <summary>
        /// Cache for GetCustomStatesForFilter, mapping a state key to its display text; null until
        /// first built, rebuilt when forceRefresh is true.
        /// </summary>
        private Dictionary<string, string> customStates;
        /// <summary>
        /// Cached custom state list from the task service. It is filled by GetCustomStates and read
        /// directly by IsCurrentSearchContextAccepted, so states must be loaded before that check
        /// runs.
        /// </summary>
        private IEDMS_TaskStateList taskStateList;
        private IEDMS_TaskStateList taskStateListForFilter;
        /// <summary>
        /// Created on first use in DoCreateComponent and reused for every later component.
        /// </summary>
        private ComponentMaker componentMaker;

        /// <summary>
        /// Submenu that holds one entry per finished state. ResetActionsParameters adds it to
        /// RequestActions only while the selected request is in an active state.
        /// </summary>
        private MenuItemViewModel closeActionsMenuItem;
        private MenuItemViewModel editRequestMenuItem;
        private MenuItemViewModel createComponentMenuItem;
        private MenuSeparatorViewModel closeActionsMenuSeparator;

        /// <summary>
        /// Maps a component type GUID to its HRID. CreateNewItem uses it to fill ComponentTypeHrid,
        /// and the properties dialog uses it to list choices.
        /// </summary>
        private Dictionary<string, string> componentTypes;
        /// <summary>
        /// GUID of the request that was last edited or created. OnRequestsUpdated reselects the row
        /// with this GUID after the grid changes.
        /// </summary>
        private string focusedTaskGuid;
        /// <summary>
        /// One image shared by every row, created once by GetSharedIcon.
        /// </summary>
        private ImageSource sharedIcon;

        public PartRequestViewModel(string pluginId)
            : base(pluginId, TTaskType.TASK_TYPE_PART_REQUEST, Plugins.PartRequests.Wpf.Properties.Resources.Text_ShowClosedRequests)
        {
            // Keyed by FieldName, so two columns with the same FieldName would make ToDictionary
            // throw.
            Columns = GetColumns().ToDictionary(column => column.FieldName, column => column);
            ContextMenuCommand = new GridEventCommand(this.DoShowContextMenu);

            // The callback is process-wide, so it is installed only when no other callback is
            // already set. Once installed, it accepts a certificate only when SslPolicyErrors is
            // None.
            if (ServicePointManager.ServerCertificateValidationCallback == null)
            {
                ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
            }

            // The command fields must be assigned before InitializeContextMenu and AddHeaderButton
            // run, because those menu items copy the command references when they are built.
            EditRequestCommand = new RelayCommand<GridCommandParameterBase>(DoEditRequest);
            editRequestMenuItemCommand = new RelayCommand<PartRequestTaskItem>(DoEditRequest);
            createComponentCommand = new RelayCommand<PartRequestTaskItem>(DoCreateComponent);
            exportDataCommand = new RelayCommand<PartRequestTaskItem>(DoExportData);
            newRequestCommand = new RelayCommand<object>(DoNewRequest);
            closeCommand = new RelayCommand<MenuItemViewModel>(DoClose);

            ShowAllPages = false;
            ShowFinished = false;

            InitializeContextMenu();
            // Returns early without buttons while Vault is null; Initialize with the
            // "ResetHeaderButtons" argument rebuilds them later for a given vault.
            AddHeaderButton(Vault);
        }

        public ICommand ContextMenuSelectorCommand { get; internal set; }

        public ICommand ContextMenuCommand { get; }

        public ICommand EditRequestCommand { get; }

        /// <summary>
        /// Bound to the row context menu. ResetActionsParameters adds and removes the close submenu
        /// here for each selected request.
        /// </summary>
        public ObservableCollection<MenuItemViewModelBase> RequestActions { get; } = new ObservableCollection<MenuItemViewModelBase>();

        public sealed override void Initialize(IEDMS_Vault vault, object arg)
        {
            StateDescriptor.Vault = vault;
            Vault = vault;

            // Only this exact string argument rebuilds the header buttons; any other argument just
            // stores the vault.
            if (arg as string == "ResetHeaderButtons")
            {
                ResetHeaderButtons(vault);
            }
        }

        /// <summary>
        /// Visible only when the vault allows part requests and a task service can actually be
        /// obtained.
        /// </summary>
        public override bool IsVisible => IsAvailable && GetTaskService() != null;

        public override bool IsAvailable => EDMS.PartRequestsIsAvailable(Vault) && EDMS.PartRequestsIsAllowed(Vault);

        /// <summary>
        /// Filter choices; the first read builds and caches them, later reads reuse the cache.
        /// </summary>
        public Dictionary<string, string> CustomStates => GetCustomStatesForFilter();

        public override void Execute(object arg)
        {
            // Only raises the update notification with both flags false; it does not reload Items.
            OnUpdated(false, false);
        }

        public override void Refresh(bool isPaging = false)
        {
            // isPaging is ignored; every refresh goes through InternalRefresh.
            InternalRefresh();
        }

        private ImageSource GetSharedIcon()
        {
            // Chosen once: the large vault header image if IsBigIconNeeded is true at first call,
            // otherwise the part request icon. Later calls return that same instance.
            if (sharedIcon == null)
            {
                sharedIcon = IsBigIconNeeded() ? WpfIcons.ConvertToWfpImage(Properties.Resources.VaultHeaderImage) : WpfIcons.ConvertToWfpImage(Properties.Resources.PartRequests);
            }
            return sharedIcon;
        }

        public override PartRequestTaskItem CreateNewItem(object nativeItem)
        {
            // Any native item that is not an IEDMS_TaskExt produces a null row.
            var edmsTask = nativeItem as IEDMS_TaskExt;
            var taskWrapper = edmsTask == null ? null : new PartRequestTaskWrapper(edmsTask);
            if (taskWrapper != null)
            {
                taskWrapper.Image = GetSharedIcon();
            }
            // ComponentTypeHrid stays unset when the task has no type GUID, when the tags are not
            // loaded yet, or when the GUID is not among them.
            if (!string.IsNullOrWhiteSpace(taskWrapper?.ComponentTypeGuid) && componentTypes != null)
            {
                string typeHrid;
                if (componentTypes.TryGetValue(taskWrapper.ComponentTypeGuid, out typeHrid))
                {
                    taskWrapper.ComponentTypeHrid = typeHrid;
                }
            }
            return taskWrapper;
        }

        /// <summary>
        /// Searches only the rows already loaded in Items, so a request on another page returns
        /// null. A null or empty GUID also returns null.
        /// </summary>
        public T GetTaskByGuid<T>(string taskGuid)
            where T : class, IEDMS_TaskBase
        {
            if (!string.IsNullOrEmpty(taskGuid))
            {
                var taskWrapper = Items.Cast<PartRequestTaskWrapper>().FirstOrDefault(task => task.Guid == taskGuid);
                return taskWrapper?.EdmsTask as T;
            }
            return default(T);
        }

        public IEDMS_TaskBase CreateEmptyTaskBase()
        {
            // TryGetTaskServiceAndShowError reports the failure to the user itself, so this method
            // just returns null.
            IEDMS_TaskService TaskService;
            if (!TryGetTaskServiceAndShowError(out TaskService))
            {
                return null;
            }
            IEDMS_TaskBase newTask = IEDMS_TaskServiceHelper.CreateTaskBase(TaskService);

            // The new task is typed as a part request and starts in the FINISHED state type.
            // Callers that edit it later overwrite the state ID from the dialog's selection.
            IEDMS_TaskBaseHelper.SetTaskType(newTask, TTaskType.TASK_TYPE_PART_REQUEST);
            IEDMS_TaskBaseHelper.SetTaskState(newTask, TTaskStateType.TASK_STATE_FINISHED);

            return newTask;
        }

        /// <summary>
        /// Finds one of the current user's part requests by its Id attribute. The result is null
        /// when the Id is empty, the service is unavailable, the search fails or nothing matches,
        /// and each of those cases shows an error.
        /// </summary>
        public void GetTaskBaseById(string taskId, out IEDMS_TaskBase argTask)
        {
            argTask = null;

            if (string.IsNullOrEmpty(taskId))
            {
                UserInteractionService.ShowErrorMessage("Part Request Id is empty!");
                return;
            }

            IEDMS_TaskService TaskService;
            if (TryGetTaskService(out TaskService, false))
            {
                int index;
                var searchParam = IEDMS_TaskServiceHelper.CreateSearchParams(TaskService);
                // The search is limited to the current user, sorted by CreatedAt, and returns
                // everything in a single page (-1 items per page, page 0). The Id condition then
                // narrows it to the requested task.
                searchParam.SetForCurrentUser(true);
                searchParam.SetSortField("CreatedAt");
                searchParam.SetItemsPerPage(-1);
                searchParam.SetPageIndex(0);
                IEDMS_TaskSearchParamsHelper.SetTaskType(searchParam, TTaskType.TASK_TYPE_PART_REQUEST);
                IEDMS_TaskAttributeListHelper.NewAttribute(IEDMS_TaskSearchParamsHelper.GetConditions(searchParam), "Id", taskId, out index);
                try
                {
                    IInterfaceList requestsList;
                    string errorMessage;
                    if (IEDMS_TaskServiceHelper.GetPartRequestTasks(TaskService, out requestsList, out errorMessage, ref searchParam))
                    {
                        if (requestsList != null && requestsList.GetCount() > 0)
                        {
                            // If several tasks match, the first in the returned list wins.
                            argTask = requestsList.First() as IEDMS_TaskExt;
                        }
                    }
                    else
                    {
                        UserInteractionService.ShowErrorMessage(errorMessage);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Debug(ex);
                    UserInteractionService.ShowErrorMessage(ex.Message);
                }
            }

            // This also fires after a search error that was already shown, so the user can see two
            // messages for one failure.
            if (argTask == null)
            {
                UserInteractionService.ShowErrorMessage("Part Request not found (Id={0})", taskId);
            }
        }

        /// <summary>
        /// With onlyNotification false, the page number is reset and the list reloaded before
        /// listeners are told. With true, listeners are only told.
        /// </summary>
        public void DoUpdate(bool onlyNotification = false, bool selectVirtualFolder = false)
        {
            try
            {
                if (!onlyNotification)
                {
                    ResetPageNumber();
                    InternalRefresh();
                }
            }
            finally
            {
                // Runs in finally, so listeners are told even when the refresh throws.
                OnUpdated(onlyNotification, selectVirtualFolder);
            }
        }

        /// <summary>
        /// Returns true when the service accepted the task. taskResult is non-null only when the
        /// new task was also added to Items, which is what callers check before reselecting.
        /// </summary>
        public bool AddTaskBase(IEDMS_TaskBase task, out IEDMS_TaskExt taskResult, string comment = "")
        {
            taskResult = null;

            IEDMS_TaskService TaskService;
            if (task == null || !TryGetTaskService(out TaskService, false))
            {
                return false;
            }

            string errorMessage;
            // A non-empty comment travels as a "Comment" system parameter on the task itself.
            if (!string.IsNullOrEmpty(comment))
            {
                int index;
                IEDMS_TaskAttributeListHelper.NewAttribute(IEDMS_TaskBaseHelper.GetSystemParameters(task), "Comment", comment, out index);
            }
            if (!TaskService.AddTaskBaseExt(task, out taskResult, out errorMessage))
            {
                UserInteractionService.ShowErrorMessage(errorMessage);
                return false;
            }

            if (taskResult != null)
            {
                // Only a request that matches the current filter counts toward RequestsAmount.
                bool accepted = IsCurrentSearchContextAccepted(taskResult);
                if (accepted)
                {
                    RequestsAmount++;
                }
                // The new task is not shown when it is outside the filter, or when paging is on
                // and the page is already full. For example, with 50 items per page and
                // RequestsAmount at 49, the increment reaches 50 and the task is saved but not
                // added. It then shows up after a reload.
                if (!accepted || !ShowAllPages && RequestsAmount >= SearchParams.GetItemsPerPage())
                {
                    taskResult = null;
                    return true;
                }

                // The new task is appended at the end of Items rather than at its sorted position.
                Items.Add(CreateNewItem(taskResult));
            }

            return true;
        }

        /// <summary>
        /// Mirrors AddTaskBase. A null taskResult with a true return means the saved task no longer
        /// matches the filter, and callers remove its row.
        /// </summary>
        public bool UpdateTaskBase(IEDMS_TaskBase task, out IEDMS_TaskExt taskResult, string comment = "")
        {
            taskResult = null;

            IEDMS_TaskService TaskService;
            if (task == null || !TryGetTaskService(out TaskService, false))
            {
                return false;
            }

            string errorMessage;
            if (!string.IsNullOrEmpty(comment))
            {
                int index;
                IEDMS_TaskAttributeListHelper.NewAttribute(IEDMS_TaskBaseHelper.GetSystemParameters(task), "Comment", comment, out index);
            }
            if (!TaskService.UpdateTaskBaseExt(task, out taskResult, out errorMessage))
            {
                UserInteractionService.ShowErrorMessage(errorMessage);
                return false;
            }

            if (taskResult != null)
            {
                // For example, closing a request into a finished state while ShowFinished is off
                // makes it fall outside the filter here.
                if (!IsCurrentSearchContextAccepted(taskResult))
                {
                    // hide updated request
                    RequestsAmount--;
                    taskResult = null;
                    return true;
                }

                var requestGuid = taskResult.GetGUID();
                PartRequestTaskItem item = Items.FirstOrDefault(x => x.Guid == requestGuid);
                if (item != null)
                {
                    // The row is replaced in place, so its position and selection index stay the
                    // same. If the GUID is not among the loaded rows, nothing changes locally.
                    Items[Items.IndexOf(item)] = CreateNewItem(taskResult);
                }
            }

            return true;
        }

        public void ClearSearchParams()
        {
            IEDMS_TaskSearchParams searchParams = SearchParams;
            if (searchParams == null)
            {
                return;
            }

            // Removes every condition, including the TaskState filter. TryGetTaskItems adds that
            // filter back on the next fetch.
            IEDMS_TaskAttributeList taskAttributeList = IEDMS_TaskSearchParamsHelper.GetConditions(searchParams);
            taskAttributeList?.Clear();
        }

        public IEDMS_TaskStateList GetCustomStates(bool forceRefresh = false)
        {
            IEDMS_TaskService taskService;
            // The service is asked only when nothing is cached yet or a refresh is forced. On
            // failure the old cached list, possibly null, is returned.
            if ((taskStateList == null || forceRefresh) && TryGetTaskService(out taskService, false))
            {
                string errorMessage;
                IEDMS_TaskStateList edmsTaskStateList;
                if (taskService.GetCustomStates(out edmsTaskStateList, out errorMessage))
                {
                    taskStateList = edmsTaskStateList;
                }
                else
                {
                    UserInteractionService.ShowErrorMessage("Unexpected error occured on get part request custom states: " + errorMessage);
                }
            }
            return taskStateList;
        }

        /// <summary>
        /// Keys are state IDs as strings and values are display texts. The two negative keys are
        /// pseudo-states: "-10" is the same value InitSearchParamsForStates uses as its Opened
        /// filter.
        /// </summary>
        public Dictionary<string, string> GetCustomStatesForFilter(bool forceRefresh = false)
        {
            if (customStates != null && !forceRefresh)
            {
                return customStates;
            }

            customStates = new Dictionary<string, string>
            {
                { "-10", "Opened" },
                { "-20", "Closed" }
            };
            taskStateListForFilter = GetCustomStates(forceRefresh);
            // Only active and finished states are added, each shown with a leading dash. For
            // example, a state with ID 3 and HRID "Approved" becomes the entry "3" → "-Approved".
            for (int statesCount = taskStateListForFilter.GetCount(), index = 0; index < statesCount; index++)
            {
                IEDMS_TaskState edmsTaskState = IEDMS_TaskStateListHelper.GetTaskState(taskStateListForFilter, index);
                switch ((TTaskStateType)edmsTaskState.GetStateType())
                {
                    case TTaskStateType.TASK_STATE_ACTIVE:
                    case TTaskStateType.TASK_STATE_FINISHED:
                        customStates.Add(edmsTaskState.GetID().ToString(), "-" + edmsTaskState.GetHRID());
                        break;
                }
            }

            return customStates;
        }

        public IEDMS_TaskAllowedAssigns GetAllowedAssigns(string taskGuid, TTaskType taskType = TTaskType.TASK_TYPE_PART_REQUEST)
        {
            // The message is preset so that the error shown is still meaningful when
            // TryGetTaskService fails first and the second call never sets it.
            var errorMessage = VaultExplorer.Common.Wpf.Properties.Resources.Message_TaskServiceIsNotInitialized;
            IEDMS_TaskAllowedAssigns edmsTaskAllowedAssigns = null;

            IEDMS_TaskService taskService;
            // The || short-circuits, so GetAllowedAssigns is called on the service only once it
            // was obtained. The returned value is null after any failure.
            if (!TryGetTaskService(out taskService, false) || !taskService.GetAllowedAssigns(taskGuid, taskType, out edmsTaskAllowedAssigns, out errorMessage))
            {
                UserInteractionService.ShowErrorMessage("Unexpected error occured on get part request allowed assigns: " + errorMessage);
            }
            return edmsTaskAllowedAssigns;
        }

        public IEDMS_DictionaryWideString GetAttachments(string taskGuid)
        {
            // Preset for the same reason as in GetAllowedAssigns: it is the text shown when no
            // service could be obtained.
            var errorMessage = VaultExplorer.Common.Wpf.Properties.Resources.Message_TaskServiceIsNotInitialized;
            IEDMS_DictionaryWideString EdmsDictionary = null;

            IEDMS_TaskService taskService;
            if (!TryGetTaskService(out taskService, false) || !taskService.GetAttachmentsList(taskGuid, out EdmsDictionary, out errorMessage))
            {
                UserInteractionService.ShowErrorMessage("Unexpected error occured on get part request attachments: " + errorMessage);
            }
            return EdmsDictionary;
        }

        protected sealed override string KeyColumnsSettingsForItems
        {
            get { return "PartRequest.GridView.VisibleColumns"; }
        }

        /// <summary>
        /// Lazily yields each stream entry followed by its field changes. Every top-level wrapper
        /// from one call shares a single freshly generated ParentGuid, and each change is parented
        /// under its own stream entry's GUID.
        /// </summary>
        protected override IEnumerable<TaskStreamItem> GetTaskStreamItems(string taskGuid)
        {
            var rootGuid = Helpers.NewGuidUpperString();
            foreach (var item in GetEDMSTaskStreamItems(taskGuid))
            {
                var wrapper = new TaskStreamItemWrapper(item) { ParentGuid = rootGuid };
                // An entry without a description gets the generic "updated" text; otherwise its
                // description is wrapped in the update format.
                wrapper.Description = string.IsNullOrEmpty(wrapper.Description)
                    ? Plugins.PartRequests.Wpf.Properties.Resources.Text_PartRequestUpdated
                    : string.Format(Plugins.PartRequests.Wpf.Properties.Resources.TextFormat_PartRequestUpdatedMsg, wrapper.Description);

                yield return wrapper;

                foreach (var itemChange in GetItemChanges(item))
                {
                    yield return itemChange;
                }
            }
        }

        /// <summary>
        /// Turns each field change of one stream entry into a child entry. Changes that are null,
        /// or that have both the before and after values empty, are skipped.
        /// </summary>
        private IEnumerable<TaskStreamItem> GetItemChanges(IEDMS_TaskStreamItem item)
        {
            var itemChanges = IEDMS_TaskStreamItemHelper.GetChanges(item);
            if (itemChanges == null)
            {
                yield break;
            }
            var itemChangesCount = itemChanges.GetCount();
            for (var i = 0; i < itemChangesCount; i++)
            {
                var itemChange = IEDMS_TaskStreamItemChangeListHelper.GetStreamItemChange(itemChanges, i);
                if (itemChange == null)
                {
                    continue;
                }

                var dataAfter = itemChange.GetDataAfter();
                var dataBefore = itemChange.GetDataBefore();
                if (string.IsNullOrEmpty(dataBefore) && string.IsNullOrEmpty(dataAfter))
                {
                    continue;
                }

                var itemWrapper = new TaskStreamItem
                {
                    Guid = Guid.NewGuid().ToString(),
                    TaskGuid = item.GetTaskGUID(),
                    ParentGuid = item.GetGUID(),
                    Description = string.IsNullOrEmpty(dataBefore)
                        ? string.Format(Plugins.PartRequests.Wpf.Properties.Resources.TextFormat_0_addedWith_1, itemChange.GetName(), dataAfter)
                        : string.IsNullOrEmpty(dataAfter)
                            ? string.Format(Plugins.PartRequests.Wpf.Properties.Resources.TextFormat_0_1_hasBeenRemoved, itemChange.GetName(), dataBefore)
                            : string.Format(Plugins.PartRequests.Wpf.Properties.Resources.TextFormat_0_changedFrom_1_to_2, itemChange.GetName(), dataBefore, dataAfter)
                };
                yield return itemWrapper;
            }
        }

        /// <summary>
        /// Returns false when there is no server manager or no user info, so the managed-flows
        /// header path is skipped.
        /// </summary>
        private bool IsUserAllowedToUseManagedFlows()
        {
            var dxpServerManager = EDP.Utils.GetDXPServerManager();
            var dxpUserInfo = dxpServerManager?.GetUserInfo();
            if (dxpUserInfo == null)
            {
                return false;
            }

            return dxpUserInfo.FeatureAllowed("Melnotro_Vault_Managed_Flows");
        }

        /// <summary>
        /// Returns true only when the server setting parses as a boolean true, for example "True"
        /// or "true". A missing service, a failed read or an unparseable value such as "yes" all
        /// give false, and a failed read also shows an error.
        /// </summary>
        private bool IsLegacyPartRequestActive()
        {
            var success = string.Empty;
            var error = string.Empty;

            var dxpServerManager = EDP.Utils.GetDXPServerManager();
            var dxpSettingsService = dxpServerManager?.GetSettingsService();
            if (dxpSettingsService == null)
            {
                return false;
            }

            if (!dxpSettingsService.GetSetting("TASK.PartRequest.LegacyPartRequestActive", out success, out error))
            {
                UserInteractionService.ShowErrorMessage("Failed to retrieve LegacyPartRequest settings - " + error);
                return false;
            }

            var result = false;
            bool.TryParse(success, out result);
            return result;
        }

        /// <summary>
        /// async void: the caller does not wait, and the steps run in order across awaits. The tags
        /// are fetched after the refresh, so rows created during that refresh use whatever
        /// componentTypes held before; on the first load that is null and their ComponentTypeHrid
        /// stays empty.
        /// </summary>
        protected sealed override async void SetStateImpl(IEDMS_Vault vault, object arg)
        {
            Logger.Debug(string.Format("PartRequests: SetStateImpl({0})", arg));

            ResetPageNumber();

            Items.Clear();

            ApplyColumnsVisibility(defaultVisibleColumns);

            await InternalRefreshAsync();

            componentTypes = await Vault.GetTagsAsync(true);

            OnUpdated(false, false);
        }

        /// <summary>
        /// Builds at most one "submit request" popup button. With managed flows, it can hold the
        /// legacy new-request item and any flow actions from the GUI tree. Without managed flows,
        /// it holds the plain new-request item if part requests are available and allowed. If no
        /// branch produces a button, nothing is added.
        /// </summary>
        private void AddHeaderButton(IEDMS_Vault vault)
        {
            if (vault == null)
            {
                return;
            }

            HeaderPopupButtonViewModel popupButton = null;
            IExternalActionItemList actionList = null;
            if (IsUserAllowedToUseManagedFlows())
            {
                // Legacy Part Request Action
                if (IsLegacyPartRequestActive())
                {
                    popupButton = new HeaderAddWithPopupButtonViewModel
                    {
                        Id = PluginId,
                        Caption = Properties.Resources.Text_SubmitRequest,
                        IsVisibleHandler = IsVisibleButton,
                    };
                    popupButton.ActionsMenu.Add(
                    new MenuItemViewModel()
                    {
                        Header = Properties.Resources.Menu_NewRequestLegacy,
                        Command = newRequestCommand,
                    });
                }

                // Flows Part Request Action
                actionList = IGUIManagerHelper.GetActionListFromTree(IClientHelper.GetGUIManager(GlobalVars.Client), "MNEDesignDataSubmitRequestVaultExplorer");
                // If the legacy branch already made a button, the flow actions are appended to it;
                // otherwise a plain popup button is created for them.
                if (actionList != null && actionList.GetCount() > 0)
                {
                    if (popupButton == null)
                    {
                        popupButton = new HeaderPopupButtonViewModel()
                        {
                            Id = PluginId,
                            Caption = Properties.Resources.Text_SubmitRequest,
                            IsVisibleHandler = IsVisibleButton,
                        };
                    }

                    // Add Flows Action to popupList
                    for (var i = 0; i < actionList.GetCount(); i++)
                    {
                        // action is declared inside the loop, so each lambda captures its own item
                        // rather than the last one.
                        IExternalActionItem action = actionList.GetActionItem(i);
                        popupButton.ActionsMenu.Add(new MenuItemViewModel()
                        {
                            Header = action.GetCaption(),
                            Command = new SimpleCommand(() => { action.Execute(); }),
                        });
                    }
                }
            }
            else if (EDMS.PartRequestsIsAvailable(vault) && EDMS.PartRequestsIsAllowed(vault))
            {
                popupButton = new HeaderAddWithPopupButtonViewModel
                {
                    Id = PluginId,
                    Caption = Properties.Resources.Text_SubmitRequest,
                    IsVisibleHandler = IsVisibleButton,
                };
                popupButton.ActionsMenu.Add(
                    new MenuItemViewModel()
                    {
                        Header = Properties.Resources.Menu_NewRequest,
                        Command = newRequestCommand,
                    });
            }

            // Add Header Menu
            if (popupButton != null)
            {
                // The button is registered both in HeaderButtons and in the header model, and
                // ResetHeaderButtons clears both before rebuilding.
                HeaderButtons.Add(popupButton);
                HeaderModel.AddPopupButton((HeaderPopupButtonViewModel)popupButton);
            }
        }

        public void ResetHeaderButtons(IEDMS_Vault vault)
        {
            HeaderButtons.Clear();
            ((IComponentHeader)HeaderModel).ClearButtons();

            AddHeaderButton(vault);
        }

        private bool IsVisibleButton(IStateDescriptor state)
        {
            // True when there is a state and it is modal, part requests are unavailable, no folder
            // is selected, or the selected folder is not accepted. Inside this plugin's own
            // folder, or an accepted folder, while available and not modal, the result is false.
            return state != null && (state.IsModal || !IsAvailable || (state.Folder == null) || !AcceptFolder(state.Folder));
        }

        private bool AcceptFolder(IULB_Folder folder)
        {
            // A folder is accepted when its GUID equals PluginId, or when it has the given folder
            // type GUID and cannot create items.
            return folder.GetGUID() == PluginId || ((folder.GetFolderTypeGUID() == "89B6B381-D64E-456E-BF2A-E08CBB186A84") && !folder.GetCanCreate() /*Trash folder*/);
        }

        /// <summary>
        /// Defines the eleven grid columns with fixed visible indexes 0 to 10. The "Image" column
        /// has no header and is left out of exports.
        /// </summary>
        private IEnumerable<ColumnVisibilityViewModel> GetColumns()
        {
            yield return new ColumnVisibilityViewModel { VisibleIndex = 0, FieldName = "Image", Header = string.Empty };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 1, FieldName = "RequestId", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_RequestId };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 2, FieldName = "RequiredToDate", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_RequiredToDate };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 3, FieldName = "Manufacturer", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_Manufacturer };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 4, FieldName = "ManufacturerPartNumbers", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_ManufacturerPartNumbers };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 5, FieldName = "Description", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_Description };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 6, FieldName = "CreatedBy", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_CreatedBy };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 7, FieldName = "CreatedAt", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_CreatedAt };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 8, FieldName = "Assignee", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_Assignee };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 9, FieldName = "State", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_State };
            yield return new ColumnVisibilityViewModel { VisibleIndex = 10, FieldName = "ComponentTypeHrid", Header = VaultExplorer.Common.Wpf.Properties.Resources.Column_ComponentType };
        }

        private void DoAddRequest(object sender, EventArgs e)
        {
            DoNewRequest(null);
        }

        public override void ShowCreateForm(object sender)
        {
            // "Create" on this view makes a component from the selected request rather than
            // opening a new-request form.
            DoCreateComponent(SelectedItem);
        }

        protected sealed override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Only logs vault details; it does not reload anything.
            if (propertyName == "Vault")
            {
                var vault = Vault;
                if (vault != null)
                {
                    Logger.Debug("CurrentVault Hrid = " + vault.GetHRID() + "; ServiceURL = " +
                        vault.GetServiceURL() + "; PRSupp = " +
                        vault.IsFeatureSupported("PartRequestsSupport") +
                        "; Enabled = " + vault.GetEnabled());
                }
                return;
            }

            if (propertyName == "SelectedItem")
            {
                // Keeps the task stream panel pointed at the selected request; it gets null when
                // nothing is selected.
                TaskStreamsModel.TaskGuid = SelectedItem?.Guid;
                return;
            }

            // Toggling either option does a full update: the page is reset, the list reloaded and
            // listeners told.
            if (propertyName == "ShowAllPages" || propertyName == "ShowFinished")
            {
                DoUpdate();
            }
        }

        protected override void SelectColumnsImpl()
        {
            base.SelectColumnsImpl();
            // Runs after the base column selection, so the default visible columns are applied on
            // top of the user's choice.
            ApplyColumnsVisibility(defaultVisibleColumns);
        }

        /// <summary>
        /// Rewrites the state filter in the shared conditions list. Every "TaskState" condition is
        /// removed, then a single Opened ("-10") condition is added unless finished requests are
        /// shown.
        /// </summary>
        private void InitSearchParamsForStates(IEDMS_TaskSearchParams searchParams)
        {
            IEDMS_TaskAttributeList conditions = IEDMS_TaskSearchParamsHelper.GetConditions(searchParams);
            if (conditions == null)
            {
                return;
            }

            lock (conditions)
            {
                // Clear previous state filter
                for (int index = conditions.GetCount() - 1; index >= 0; --index)
                {
                    IEDMS_TaskAttribute attribute = IEDMS_TaskAttributeListHelper.GetAttribute(conditions, index);
                    if (attribute.GetGUID() == "TaskState")
                    {
                        conditions.Delete(index);
                    }
                }

                // Add filter by "Opened" parts if show finished request isn't checked.
                if (!ShowFinished)
                {
                    IEDMS_TaskAttributeListHelper.NewAttribute(conditions, "TaskState", "-10", out int index);
                }
            }
        }

        protected override bool TryGetTaskItems(ref IEDMS_TaskSearchParams searchParams, out IInterfaceList taskItems, out string errorMsg)
        {
            taskItems = null;
            errorMsg = string.Empty;

            IEDMS_TaskService TaskService;
            if (!TryGetTaskService(out TaskService, false))
            {
                return false;
            }

            // The state filter is rebuilt on every fetch, so a change to ShowFinished or a prior
            // ClearSearchParams is always taken into account.
            InitSearchParamsForStates(searchParams);

            return TaskService.GetPartRequestTasks(out taskItems, out errorMsg, ref searchParams);
        }

        /// <summary>
        /// Decides whether a task would appear under the current filter. With ShowFinished on,
        /// every non-null task is accepted. Otherwise the task's "TaskStateHrid" field is looked up
        /// in the cached state list, and the task is accepted only if that state's type is active.
        /// </summary>
        private bool IsCurrentSearchContextAccepted(IEDMS_TaskExt argTask)
        {
            var accepted = false;
            if (argTask != null)
            {
                if (!(accepted = ShowFinished))
                {
                    int currentIndex;
                    var state = argTask.GetAdditionalFields().GetFieldValue("TaskStateHrid");
                    var currentState = taskStateList.FindTaskStateByHRID(state, out currentIndex);
                    accepted = currentState != null && (TTaskStateType)currentState.GetStateType() == TTaskStateType.TASK_STATE_ACTIVE;
                }
            }
            return accepted;
        }

        protected override IEDMS_GridDataProvider CreateAndInitExportDataProvider()
        {
            int index;
            var columns = new DictionaryWideString();
            // The columns are ordered by ColumnVisibilityViewModel's own comparison, and each
            // header is paired with its visibility as "True" or "False".
            foreach (var column in Columns.Where(c => c.Key != "Image").Select(c => c.Value).OrderBy(c => c))
            {
                columns.NewPair(column.Header, column.Visible.ToString(), out index);
            }

            var gridDataProvider = new GridViewDataProvider();
            var parameters = new DictionaryWideString();
            parameters.NewPair("TargetFileName", Plugins.PartRequests.Wpf.Properties.Resources.DetailViewText_PartRequests, out index);
            gridDataProvider.SetParameters(parameters);
            // The rows are not copied here; the exporter pulls them later through OnGetData.
            gridDataProvider.OnGetData += OnLoadExportedData;
            gridDataProvider.SetColumns(columns);

            return gridDataProvider;
        }

        private void OnLoadExportedData(List<string> columns, EventHandler<DataSourceEventArgs> dataProcessor)
        {
            if (SearchParams == null || dataProcessor == null)
            {
                return;
            }

            var dataProvider = new ExportDataProvider(dataProcessor);
            // Items is copied to an array before loading, so rows added or removed during the
            // export do not affect it.
            var items = Items.ToArray();
            dataProvider.LoadData(columns, items);
        }

        /// <summary>
        /// Lists the server-side attachments of a request. Each item is tagged with its pair, and
        /// ResetTaskAttachments uses that tag to tell existing attachments apart from newly added
        /// ones.
        /// </summary>
        private IEnumerable<StringItemWithID> GetAttachmentItems(PartRequestTaskItem task)
        {
            var attachments = string.IsNullOrWhiteSpace(task?.Guid) ? null : GetAttachments(task.Guid);
            if (attachments == null)
            {
                yield break;
            }

            var attachmentsCount = attachments.GetCount();
            for (var i = 0; i < attachmentsCount; i++)
            {
                var pair = IEDMS_DictionaryWideStringHelper.GetPair(attachments, i);
                if (pair != null)
                {
                    yield return new StringItemWithID(pair.GetKey(), pair.GetValue()) { Tag = pair };
                }
            }
        }

        private IEnumerable<StringItemWithID> GetStateItems()
        {
            // The states are always re-fetched here, which also refreshes the cache used by the
            // filter and the menus.
            var taskStates = GetCustomStates(true);
            if (taskStates == null)
            {
                yield break;
            }

            var statesCount = taskStates.GetCount();
            for (var i = 0; i < statesCount; i++)
            {
                var code = IEDMS_TaskStateListHelper.GetTaskState(taskStates, i);
                yield return new StringItemWithID(code.GetID().ToString(), code.GetHRID()) { Tag = code };
            }
        }

        private IEnumerable<StringItemWithID> GetAllowedAssignItems()
        {
            // An empty task GUID is passed, so the assignees are not tied to a particular request.
            var taskAllowedAssigns = GetAllowedAssigns(string.Empty);
            var users = taskAllowedAssigns == null ? null : IEDMS_TaskAllowedAssignsHelper.GetUsers(taskAllowedAssigns);
            if (users == null)
            {
                yield break;
            }

            var usersCount = users.GetCount();
            for (var i = 0; i < usersCount; i++)
            {
                var pair = IEDMS_DictionaryWideStringHelper.GetPair(users, i);
                yield return new StringItemWithID(pair.GetKey(), pair.GetValue()) { Tag = pair };
            }
        }

        /// <summary>
        /// Sets the HRID of an existing attribute with the given key, or appends a new attribute
        /// with that key, so repeated saves do not create duplicate keys.
        /// </summary>
        private void AddOrUpdateAttribute(IEDMS_TaskAttributeList attributes, string key, string value)
        {
            int index;
            var attribute = IEDMS_TaskAttributeListHelper.FindAttribute(attributes, key, out index);
            if (attribute != null)
            {
                attribute.SetHRID(value);
            }
            else
            {
                IEDMS_TaskAttributeListHelper.NewAttribute(attributes, key, value, out index);
            }
        }

        private string SerilizeParts(IEnumerable<StringItemWithID> partItems)
        {
            // Newtonsoft writes each pair as an object with Key and Value. For example, one part
            // gives [{"Key":"<id>","Value":"<hrid>"}].
            return JsonConvert.SerializeObject(partItems.Select(itm => new KeyValuePair<string, string>(itm.ID, itm.Item)).ToList());
        }

        /// <summary>
        /// Works out attachment changes from the dialog. Originals whose ID is missing from the
        /// updated list go to AttachmentsToDelete, and updated items without a Tag, meaning they
        /// did not come from GetAttachmentItems, go to AttachmentsToAdd. For example, originals
        /// {A,B} and updated {B,C} with C untagged give delete {A} and add {C}.
        /// </summary>
        private void ResetTaskAttachments(PartRequestTaskWrapper taskWrapper, IEnumerable<StringItemWithID> originalAttachments, IEnumerable<StringItemWithID> updatedAttachments)
        {
            taskWrapper.SetAttachments(default(AttachmentsStorage));
            foreach (var origAttachment in originalAttachments.Where(origAt => !updatedAttachments.Any(at => at.ID == origAt.ID)))
            {
                taskWrapper.AttachmentsToDelete.Add(origAttachment.ID);
            }
            foreach (var updAttachment in updatedAttachments.Where(updAt => updAt.Tag == null))
            {
                taskWrapper.AttachmentsToAdd.Add(updAttachment.ID);
            }
        }

        /// <summary>
        /// Copies the dialog's values onto the wrapped EDMS task. It does nothing when the item is
        /// not a wrapper or has no task.
        /// </summary>
        private void InitializeTask(PartRequestTaskItem task, PartRequestPropertiesViewModel properties)
        {
            var taskWrapper = task as PartRequestTaskWrapper;
            var edmsTask = taskWrapper?.EdmsTask;
            if (edmsTask == null)
            {
                return;
            }

            edmsTask.SetDescription(properties.Description);
            int index;
            // The state ID is changed only when the selected state's ID parses as an int, so a
            // missing selection keeps the task's current state.
            if (int.TryParse(properties.SelectedState?.ID, out index))
            {
                edmsTask.SetTaskStateID(index);
            }
            edmsTask.SetAssigneeGUID(properties.SelectedAssignee?.ID ?? string.Empty);

            var taskParameters = IEDMS_TaskBaseHelper.GetParameters(edmsTask);
            // The parameters are replaced as a whole: the list is cleared, then entries with blank
            // IDs are skipped while rebuilding.
            taskParameters.Clear();
            foreach (var param in properties.Parameters.Where(p => !string.IsNullOrWhiteSpace(p?.ID)))
            {
                IEDMS_TaskAttributeListHelper.NewAttribute(taskParameters, param.ID, param.Item, out index);
            }

            var taskAttributes = IEDMS_TaskBaseHelper.GetSystemParameters(edmsTask);
            AddOrUpdateAttribute(taskAttributes, "Manufacturer", properties.Manufacturer);
            AddOrUpdateAttribute(taskAttributes, "ManufacturerPartNumbers", properties.ManufacturerPartNumbers);
            AddOrUpdateAttribute(taskAttributes, "Parts", SerilizeParts(properties.Parts));
            if (taskWrapper.AttachmentsToAdd.Any())
            {
                // The IDs are sent as one comma-joined string, for example "a1,b2". The attribute
                // is written only when the list is non-empty.
                AddOrUpdateAttribute(taskAttributes, "AttachmentsForAdd", string.Join(",", taskWrapper.AttachmentsToAdd));
            }
            if (taskWrapper.AttachmentsToDelete.Any())
            {
                AddOrUpdateAttribute(taskAttributes, "AttachmentsForDelete", string.Join(",", taskWrapper.AttachmentsToDelete));
            }
            AddOrUpdateAttribute(taskAttributes, "RequiredToDate", properties.RequiredToDate);
            if (!string.IsNullOrWhiteSpace(properties.SelectedComponentType?.ID))
            {
                AddOrUpdateAttribute(taskAttributes, "TagGuid", properties.SelectedComponentType.ID);
            }
        }

        /// <summary>
        /// Fills the dialog's lists from the wrapper, the tags, the server attachments, the states
        /// and the assignees. ResetSelectedItems is called last, after every list is filled, so the
        /// selections can be matched against them.
        /// </summary>
        private void InitializeViewModel(PartRequestPropertiesViewModel viewModel, PartRequestTaskWrapper taskWrapper)
        {
            taskWrapper.RefreshParts();
            taskWrapper.RefreshParameters();

            // This runs synchronously when the dialog opens before SetStateImpl has loaded the
            // tags.
            if (componentTypes == null)
            {
                componentTypes = Vault.GetTags(true);
            }
            foreach (var componentType in componentTypes)
            {
                viewModel.AllowedComponentTypes.Add(new StringItemWithID(componentType));
            }

            foreach (var partItem in taskWrapper.PartItems)
            {
                viewModel.Parts.Add(partItem);
            }

            foreach (var attachmentItem in GetAttachmentItems(taskWrapper))
            {
                viewModel.Attachments.Add(attachmentItem);
            }

            foreach (var paramItem in taskWrapper.ParameterItems)
            {
                viewModel.Parameters.Add(paramItem);
            }

            foreach (var item in GetStateItems())
            {
                viewModel.AllowedStates.Add(item);
            }

            foreach (var item in GetAllowedAssignItems())
            {
                viewModel.AllowedAssigns.Add(item);
            }

            if (viewModel.IsNew)
            {
                // Default opened state
                viewModel.State = viewModel.AllowedStates.FirstOrDefault()?.Item;
            }

            if (taskWrapper.AttachmentsToAdd.Any())
            {
                viewModel.PendingAttachmentsFromSuppliers = new List<string>(taskWrapper.AttachmentsToAdd);
            }

            viewModel.ResetSelectedItems();
        }

        private bool UserAcceptedRequest(PartRequestTaskWrapper sourceTask, string title, bool isNew, out PartRequestTaskWrapper targetTask)
        {
            targetTask = null;

            var viewModel = new PartRequestPropertiesViewModel(sourceTask, this, isNew);
            CompositionService.SatisfyImportsOnce(viewModel);
            viewModel.Title = title;

            InitializeViewModel(viewModel, sourceTask);

            // A snapshot of the attachments taken before the dialog opens, compared with the
            // dialog's final list in ResetTaskAttachments.
            var prevAttachmentsList = new List<StringItemWithID>(viewModel.Attachments);
            var partReqProps = new PartRequestPropertiesView();
            var wnd = GlobalVars.Client?.GetCurrentView();
            if (wnd != null)
            {
                // Make AD modal dialog
                new WindowInteropHelper(partReqProps).Owner = wnd.GetHandle();
            }

            partReqProps.DataContext = viewModel;

            var dialogResult = partReqProps.ShowDialog();
            // Only an explicit false cancels; a null dialog result is treated as accepted.
            if (dialogResult == false)
            {
                return false;
            }

            // A new request keeps the same wrapper and gets a fresh upper-case GUID on both the
            // wrapper and its task. An edit builds an empty task base carrying the existing GUID,
            // so only the values copied from the dialog are sent.
            if (isNew)
            {
                targetTask = sourceTask;
                targetTask.Guid = Helpers.NewGuidUpperString();
                targetTask.EdmsTask?.SetGUID(targetTask.Guid);
            }
            else
            {
                IEDMS_TaskBase newTask = CreateEmptyTaskBase();
                newTask.SetGUID(sourceTask.Guid);
                targetTask = new PartRequestTaskWrapper(newTask);
            }

            focusedTaskGuid = targetTask.Guid;

            // The order matters: CopyTo fills the wrapper, the attachment lists are worked out,
            // and only then does InitializeTask write everything, including those lists, onto the
            // EDMS task.
            viewModel.CopyTo(targetTask);

            ResetTaskAttachments(targetTask, prevAttachmentsList, viewModel.Attachments);

            InitializeTask(targetTask, viewModel);

            return true;
        }

        /// <summary>
        /// Signals that Items changed, reselects the request that was just saved, and sends a
        /// notification-only update without reloading the list.
        /// </summary>
        private void OnRequestsUpdated()
        {
            OnPropertyChanged("Items");
            SelectedItem = Items.FirstOrDefault(t => t.Guid == focusedTaskGuid);
            DoUpdate(true);
        }

        private void DoEditRequest(GridCommandParameterBase obj)
        {
            DoEditRequest(obj?.HitItem as PartRequestTaskItem);
        }

        private void DoEditRequest(PartRequestTaskItem task)
        {
            if (task == null)
            {
                return;
            }

            var taskWrapper = (PartRequestTaskWrapper)task;
            var title = string.Format(Plugins.PartRequests.Wpf.Properties.Resources.Title_EditPartRequest, taskWrapper.EdmsTask.GetHRID());
            PartRequestTaskWrapper modifiedTask;
            if (UserAcceptedRequest(taskWrapper, title, false, out modifiedTask))
            {
                focusedTaskGuid = task.Guid;
                IEDMS_TaskExt taskResult;
                // A failed save, or a result that no longer matches the filter, removes the row
                // from Items.
                if (!UpdateTaskBase(modifiedTask.EdmsTask, out taskResult, string.Empty) || taskResult == null)
                {
                    // rollback items
                    var item = Items.FirstOrDefault(i => i.Guid == task.Guid);
                    if (item != null)
                    {
                        Items.Remove(item);
                    }
                }
                OnRequestsUpdated();
            }
        }

        /// <summary>
        /// Works only on requests present in the loaded Items, because GetTaskByGuid searches them
        /// alone.
        /// </summary>
        private void DoCreateComponent(PartRequestTaskItem task)
        {
            var taskGuid = task?.Guid;
            if (string.IsNullOrEmpty(taskGuid))
            {
                return;
            }

            IEDMS_TaskExt taskExt = GetTaskByGuid<IEDMS_TaskExt>(taskGuid);
            if (taskExt != null)
            {
                (componentMaker ?? (componentMaker = new ComponentMaker())).MakeComponent(Vault, taskExt);
            }
        }

        private void DoExportData(PartRequestTaskItem obj)
        {
            var popup = CreateNewPopup();
            if (popup == null)
            {
                return;
            }

            int index;
            IEDMS_NamedInterfaceList parameters = new NamedInterfaceList();
            // The export provider is handed to the popup under the "GridExporter" key.
            IEDMS_NamedInterfaceListHelper.NewPair(parameters, "GridExporter", CreateAndInitExportDataProvider(), out index);
            popup.ExportData(parameters);
        }

        private void DoNewRequest(object obj)
        {
            // If no task service is available, an error has already been shown and nothing opens.
            var task = CreateEmptyTaskBase();
            if (task == null)
            {
                return;
            }

            PartRequestTaskWrapper targetTask;
            if (!UserAcceptedRequest(new PartRequestTaskWrapper(task), Plugins.PartRequests.Wpf.Properties.Resources.Title_NewPartRequest, true, out targetTask))
            {
                return;
            }

            IEDMS_TaskExt taskResult;
            // The list is refreshed and reselected only when the new request was added to the
            // visible Items; otherwise the user sees it after the next reload.
            if (AddTaskBase(task, out taskResult, string.Empty) && taskResult != null)
            {
                OnRequestsUpdated();
            }
        }

        /// <summary>
        /// Moves a request into one of the finished states. The menu item's Tag carries the request
        /// and the target state ID, as set by ResetActionsParameters.
        /// </summary>
        private void DoClose(MenuItemViewModel menuItem)
        {
            var tuple = (Tuple<PartRequestTaskItem, int>)menuItem.Tag;
            if (tuple.Item1 == null || string.IsNullOrWhiteSpace(tuple.Item1.State))
            {
                return;
            }

            var stateList = GetCustomStates();
            if (stateList == null)
            {
                return;
            }

            var stateId = tuple.Item2;
            int currentIndex;
            var currentState = stateList.FindTaskStateByID(stateId, out currentIndex);

            var msg = string.Format(Plugins.PartRequests.Wpf.Properties.Resources.Confirm_AreYouSureYouWantToChangeStateOfRequestTo, currentState.GetHRID());
            string comment;
            // The user must confirm, and can add a note that is saved as the request's comment.
            if (!UserInteractionService.ConfirmNoYesWithNote(msg, Plugins.PartRequests.Wpf.Properties.Resources.Confirm_NotePrompt, out comment, 1024))
            {
                return;
            }

            var requestId = tuple.Item1.RequestId.ToString();
            IEDMS_TaskBase taskBase;
            // The task is fetched again by its Id rather than taken from the row, so the update is
            // based on the server's current copy.
            GetTaskBaseById(requestId, out taskBase);
            if (taskBase == null)
            {
                return;
            }

            taskBase.SetTaskStateID(stateId);

            IEDMS_TaskExt taskResult;
            if (!UpdateTaskBase(taskBase, out taskResult, comment) || taskResult == null)
            {
                // rollback items
                var item = Items.FirstOrDefault(i => i.Guid == taskBase.GetGUID());
                if (item != null)
                {
                    Items.Remove(item);
                }
            }

            OnPropertyChanged("Items");
            // The selection is cleared rather than kept, because the closed row may have left the
            // grid.
            SelectedItem = null;
            DoUpdate(true);
        }

        /// <summary>
        /// Points the edit and create-component items at the given request and rebuilds the close
        /// submenu. The close entries appear only when that request's state is active and at least
        /// one finished state exists.
        /// </summary>
        protected internal void ResetActionsParameters(PartRequestTaskItem task)
        {
            editRequestMenuItem.CommandParameter = task;
            createComponentMenuItem.CommandParameter = task;

            // The close submenu and its separator are always removed first, so they are never
            // added twice.
            RequestActions.Remove(closeActionsMenuItem);
            RequestActions.Remove(closeActionsMenuSeparator);
            closeActionsMenuItem.SubItems.Clear();
            if (task == null || string.IsNullOrWhiteSpace(task.State))
            {
                return;
            }

            var stateList = GetCustomStates();
            if (stateList == null)
            {
                return;
            }

            int idx;
            var taskState = stateList.FindTaskStateByHRID(task.State, out idx);
            if (taskState == null || (TTaskStateType)taskState.GetStateType() != TTaskStateType.TASK_STATE_ACTIVE)
            {
                return;
            }

            var statesCount = stateList.GetCount();
            for (var i = 0; i < statesCount; i++)
            {
                var state = IEDMS_TaskStateListHelper.GetTaskState(stateList, i);
                if ((TTaskStateType)state.GetStateType() != TTaskStateType.TASK_STATE_FINISHED)
                {
                    continue;
                }

                var menuItem = new MenuItemViewModel
                {
                    Header = state.GetHRID(),
                    Tag = Tuple.Create(task, state.GetID()),
                    Command = closeCommand,
                };
                // The command parameter is the menu item itself, so DoClose receives the item and
                // reads its Tag.
                menuItem.CommandParameter = menuItem;
                closeActionsMenuItem.SubItems.Add(menuItem);
            }

            if (closeActionsMenuItem.SubItems.Any())
            {
                RequestActions.Add(closeActionsMenuSeparator);
                RequestActions.Add(closeActionsMenuItem);
            }
        }

        /// <summary>
        /// Builds the fixed part of the row menu: Edit, a separator, an Operations submenu with
        /// create-component and export, and New request. The close separator and submenu are only
        /// created here; ResetActionsParameters adds them to the menu when they apply.
        /// </summary>
        private void InitializeContextMenu()
        {
            editRequestMenuItem = new MenuItemViewModel
                {
                    Header = Properties.Resources.Menu_EditRequest,
                    Command = editRequestMenuItemCommand,
                };
            RequestActions.Add(editRequestMenuItem);

            RequestActions.Add(new MenuSeparatorViewModel());

            // Operations submenu
            var operationsMenuItem = new MenuItemViewModel { Header = Properties.Resources.Menu_Operations };
            createComponentMenuItem = new MenuItemViewModel { Header = Properties.Resources.Menu_Operations_CreateComponent, Command = createComponentCommand };
            operationsMenuItem.SubItems.Add(createComponentMenuItem);
            operationsMenuItem.SubItems.Add(new MenuItemViewModel { Header = Properties.Resources.Menu_Operations_ExportData, Command = exportDataCommand });
            RequestActions.Add(operationsMenuItem);

            RequestActions.Add(new MenuItemViewModel { Header = Properties.Resources.Menu_NewRequest, Command = newRequestCommand });

            closeActionsMenuSeparator = new MenuSeparatorViewModel();
            closeActionsMenuItem = new MenuItemViewModel
                {
                    Header = Properties.Resources.Menu_Close,
                };
        }

        string IPartRequestDataProvider.GetCurrentSessionHandle()
        {
            return Vault?.GetSessionHandle();
        }

        /// <summary>
        /// This and the upload URL methods return an empty string when no task service is
        /// available.
        /// </summary>
        string IPartRequestDataProvider.GetDownloadAttachmentURL(string attachmentGuid)
        {
            IEDMS_TaskService taskService;
            if (!TryGetTaskService(out taskService, false))
            {
                return string.Empty;
            }
            return taskService.GetDownloadAttachmentURL(attachmentGuid);
        }

        string IPartRequestDataProvider.GetBeginUploadAttachmentURL()
        {
            IEDMS_TaskService taskService;
            if (!TryGetTaskService(out taskService, false))
            {
                return string.Empty;
            }
            return taskService.GetBeginUploadAttachmentURL();
        }

        string IPartRequestDataProvider.GetUploadAttachmentURL()
        {
            IEDMS_TaskService taskService;
            if (!TryGetTaskService(out taskService, false))
            {
                return string.Empty;
            }
            return taskService.GetUploadAttachmentURL();
        }

        /// <summary>
        /// Resolves the part items the user browsed to by sending all their GUIDs in one request,
        /// joined with "|". The call waits for the result with a bound of 30, and only entries that
        /// are IULB_ItemRevision are returned. No browsed IDs or no revisions give an empty
        /// sequence.
        /// </summary>
        IEnumerable<StringItemWithID> IPartRequestDataProvider.BrowsePartItems()
        {
            var itemIds = GetBrowsedPartItemsIDs();
            if (!itemIds.Any())
            {
                return Enumerable.Empty<StringItemWithID>();
            }

            var ids = string.Join("|", itemIds);
            var revsResult = Vault.GetItemRevisionsByGUID(ids, new TEDMS_VaultFlagSet(), null, null);
            revsResult.WaitUntilDone(30);
            var itemRevisions = revsResult?.GetItemRevisions();
            if (itemRevisions == null || itemRevisions.GetCount() == 0)
            {
                return Enumerable.Empty<StringItemWithID>();
            }

            var partItems = new List<StringItemWithID>();
            var revsCount = itemRevisions.GetCount();
            for (var i = 0; i < revsCount; i++)
            {
                var itemRev = itemRevisions.Get(i) as IULB_ItemRevision;
                if (itemRev != null)
                {
                    // Each part is keyed by its revision GUID, shows its HRID, and keeps the
                    // revision object in Tag.
                    partItems.Add(new StringItemWithID(itemRev.GetGUID(), itemRev.GetHRID()) { Tag = itemRev });
                }
            }

            return partItems;
        }
    }
}
