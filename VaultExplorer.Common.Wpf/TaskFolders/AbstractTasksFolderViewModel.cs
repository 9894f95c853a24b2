using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.ColumnSettings;
using VaultExplorer.Common.Entities.Common;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.DynamicButtons;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Interfaces.UI;
using VaultExplorer.Common.Wpf.Classes.WorkspaceFramework;
using VaultExplorer.Common.Wpf.Commands;
using VaultExplorer.Common.Wpf.ViewModels.Buttons;

namespace VaultExplorer.Common.Wpf.ViewModels
{
    /// <summary>
    /// A virtual folder listing the vault's tasks of one type (part requests) from the task
    /// service, a page at a time or all at once, with the selected task's history.
    /// </summary>
    public abstract class AbstractTasksFolderViewModel<T> : AbstractVirtualFolderViewModel
        where T : TaskItem
    {
        /// <summary>Tasks per page while not all pages are shown.</summary>
        public const int ItemsPerPage = 1000;

        private readonly DXP.TTaskType taskType;
        private T selectedItem;
        private bool showAllPages;
        private bool showFinished;

        protected AbstractTasksFolderViewModel(string pluginId, DXP.TTaskType taskType, string showFinishedCaption)
            : base(pluginId)
        {
            this.taskType = taskType;
            ShowFinishedCaption = showFinishedCaption;
            TaskStreamsModel = new TaskStreamsViewModel(GetTaskStreamItems);
        }

        [Import(AllowDefault = true)]
        public IUserInteractionService UserInteractionService { get; set; }

        [Import(AllowDefault = true)]
        public IComponentCompositionService CompositionService { get; set; }

        public StateDescriptor StateDescriptor { get; } = new StateDescriptor();

        public TasksFolderHeaderViewModel HeaderModel { get; } = new TasksFolderHeaderViewModel();

        public TaskStreamsViewModel TaskStreamsModel { get; }

        public ObservableCollection<T> Items { get; } = new ObservableCollection<T>();

        public Dictionary<string, ColumnVisibilityViewModel> Columns { get; protected set; } = new Dictionary<string, ColumnVisibilityViewModel>();

        public T SelectedItem
        {
            get => selectedItem;
            set => Set(ref selectedItem, value);
        }

        public string ShowFinishedCaption { get; }

        public bool ShowAllPages
        {
            get => showAllPages;
            set => Set(ref showAllPages, value);
        }

        public bool ShowFinished
        {
            get => showFinished;
            set => Set(ref showFinished, value);
        }

        /// <summary>The tasks listed (those matching the current filter on the current page).</summary>
        public int RequestsAmount { get; set; }

        public int PageNumber { get; private set; }

        /// <summary>The last search; kept for the next page and for the export.</summary>
        public IEDMS_TaskSearchParams SearchParams { get; private set; }

        protected abstract string KeyColumnsSettingsForItems { get; }

        public abstract T CreateNewItem(object nativeItem);

        protected abstract bool TryGetTaskItems(ref IEDMS_TaskSearchParams searchParams, out IInterfaceList taskItems, out string errorMsg);

        protected abstract IEDMS_GridDataProvider CreateAndInitExportDataProvider();

        protected virtual IEnumerable<TaskStreamItem> GetTaskStreamItems(string taskGuid)
        {
            return GetEDMSTaskStreamItems(taskGuid).Select(item => new TaskStreamItemWrapper(item));
        }

        protected IEnumerable<IEDMS_TaskStreamItem> GetEDMSTaskStreamItems(string taskGuid)
        {
            if (string.IsNullOrEmpty(taskGuid) || !TryGetTaskService(out var taskService, false)
                || !taskService.GetTaskStream(taskGuid, out var streamList, out var errorMessage) || streamList == null)
            {
                yield break;
            }
            for (int i = 0, count = streamList.GetCount(); i < count; i++)
            {
                var item = streamList.GetStreamItem(i);
                if (item != null)
                {
                    yield return item;
                }
            }
        }

        public Rt_EDMS.IEDMS_TaskService GetTaskService()
        {
            return DXP.Utils.GetDXPServerManager()?.GetTaskService();
        }

        protected bool TryGetTaskService(out Rt_EDMS.IEDMS_TaskService taskService, bool showError)
        {
            taskService = GetTaskService();
            if (taskService == null && showError)
            {
                UserInteractionService?.ShowErrorMessage(Properties.Resources.Message_TaskServiceIsNotInitialized);
            }
            return taskService != null;
        }

        protected bool TryGetTaskServiceAndShowError(out Rt_EDMS.IEDMS_TaskService taskService)
        {
            return TryGetTaskService(out taskService, true);
        }

        protected void ResetPageNumber()
        {
            PageNumber = 0;
        }

        protected void InternalRefresh()
        {
            ShowLoaded(LoadItems());
        }

        /// <summary>Asks the task service on a worker thread and fills Items on the caller's.</summary>
        protected async Task InternalRefreshAsync()
        {
            ShowLoaded(await Task.Run(() => LoadItems()));
        }

        private Tuple<IInterfaceList, string> LoadItems()
        {
            if (!TryGetTaskService(out var taskService, false))
            {
                return Tuple.Create<IInterfaceList, string>(null, null);
            }
            var searchParams = SearchParams ?? taskService.CreateSearchParams();
            DXP.IEDMS_TaskSearchParamsHelper.SetTaskType(searchParams, taskType);
            searchParams.SetItemsPerPage(ShowAllPages ? -1 : ItemsPerPage);
            searchParams.SetPageIndex(ShowAllPages ? 0 : PageNumber);
            if (!TryGetTaskItems(ref searchParams, out var taskItems, out var errorMessage))
            {
                return Tuple.Create<IInterfaceList, string>(null, errorMessage);
            }
            SearchParams = searchParams;
            return Tuple.Create(taskItems, (string)null);
        }

        private void ShowLoaded(Tuple<IInterfaceList, string> loaded)
        {
            if (!string.IsNullOrEmpty(loaded.Item2))
            {
                UserInteractionService?.ShowErrorMessage(loaded.Item2);
            }
            Items.Clear();
            var taskItems = loaded.Item1;
            for (int i = 0, count = taskItems?.GetCount() ?? 0; i < count; i++)
            {
                var item = CreateNewItem(taskItems.Get(i));
                if (item != null)
                {
                    Items.Add(item);
                }
            }
            RequestsAmount = Items.Count;
        }

        /// <summary>Shows the named columns in this order and hides the others (null: leaves them as they are).</summary>
        protected void ApplyColumnsVisibility(string[] visibleColumns)
        {
            if (visibleColumns == null)
            {
                return;
            }
            foreach (var column in Columns.Values)
            {
                column.VisibleIndex = Array.IndexOf(visibleColumns, column.FieldName);
                column.Visible = column.VisibleIndex >= 0;
            }
        }

        protected virtual void SelectColumnsImpl()
        {
            if (SelectColumns.ShowDialog(Columns.Values, true, null, KeyColumnsSettingsForItems))
            {
                foreach (var column in Columns.Values)
                {
                    column.Visible = column.IsVisible;
                }
            }
        }

        /// <summary>A right-click on the grid's column header opens the column chooser.</summary>
        protected void DoShowContextMenu(GridCommandParameterBase parameter)
        {
            if ((parameter as GridViewCommandParameter)?.InColumnHeader == true)
            {
                SelectColumnsImpl();
            }
        }

        /// <summary>Rows get the large icon when the screen is scaled above 100 %.</summary>
        protected bool IsBigIconNeeded()
        {
            using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                return graphics.DpiX > 96;
            }
        }

        /// <summary>The item actions of the folder's rows (export, edit).</summary>
        protected VaultAspectItemsPopup CreateNewPopup() => new VaultAspectItemsPopup();

        /// <summary>The item revisions the user picks in the host's item browser.</summary>
        protected IEnumerable<string> GetBrowsedPartItemsIDs()
        {
            var actions = DXP.GlobalVars.EDesignData as Rt_EDesignData.IEDesignData_GUIActions;
            var selected = string.Empty;
            if (actions == null || !actions.BrowseItemRevisions(Vault, ref selected) || string.IsNullOrEmpty(selected))
            {
                return Enumerable.Empty<string>();
            }
            return selected.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    /// <summary>The header of a virtual folder: its buttons, shown in the explorer's pane header.</summary>
    public class TasksFolderHeaderViewModel : ComponentHeader, IView
    {
        public object ViewContent => this;

        public void AddPopupButton(HeaderPopupButtonViewModel button)
        {
            AddButton(button);
        }
    }

    /// <summary>The history of the selected task.</summary>
    public class TaskStreamsViewModel : NotifyPropertyChangedBase
    {
        private readonly Func<string, IEnumerable<TaskStreamItem>> loader;
        private string taskGuid;

        public TaskStreamsViewModel(Func<string, IEnumerable<TaskStreamItem>> loader)
        {
            this.loader = loader;
        }

        public ObservableCollection<TaskStreamItem> Items { get; } = new ObservableCollection<TaskStreamItem>();

        public string TaskGuid
        {
            get => taskGuid;
            set
            {
                if (taskGuid == value)
                {
                    return;
                }
                taskGuid = value;
                Items.Clear();
                if (!string.IsNullOrEmpty(taskGuid))
                {
                    foreach (var item in loader(taskGuid))
                    {
                        Items.Add(item);
                    }
                }
                OnPropertyChanged("TaskGuid");
            }
        }
    }
}
