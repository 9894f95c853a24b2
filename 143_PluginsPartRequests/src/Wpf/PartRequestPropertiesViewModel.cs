/*
 * A dialog view model for editing a part request, which is itself a PartRequestTaskItem filled
 * from the given request. It holds attachments, parts and parameters as observable lists, and
 * keeps the three combo selections in step with their source properties. Manufacturer and
 * ManufacturerPartNumbers must be filled in and parameter IDs must be unique; IDataErrorInfo
 * reports the field errors, and the same checks decide whether ApplyCommand is enabled. Attachment
 * uploads and downloads run through manager objects inside a modal wait window, and their results
 * come back on the UI thread. While a transfer is running, closingBusyMonitor keeps CanClose
 * false. parametersBusyMonitor stops a freshly added blank parameter row from being cleared at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Melnotro.Controls.Wpf;

using Microsoft.Win32;

using Newtonsoft.Json;

using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf.Views;

namespace Plugins.PartRequests.Wpf
{
    public class PartRequestPropertiesViewModel : PartRequestTaskItem, IDataErrorInfo
    {
        private readonly PartRequestTaskItem request;
        private readonly IPartRequestDataProvider dataProvider;

        /// <summary>
        /// Busy while DoAddParameter selects its new blank row, so ClearEmptyParameters leaves that
        /// row alone.
        /// </summary>
        private readonly BusyMonitor parametersBusyMonitor = new BusyMonitor();
        /// <summary>
        /// Busy for the whole modal attachment transfer, and CanClose reads it.
        /// </summary>
        private readonly BusyMonitor closingBusyMonitor = new BusyMonitor();

        /// <summary>
        /// MEF imports stay null until composition fills them. DoLoaded uses compositionService,
        /// and HandledCommonTaskExceptions uses userInteractionService.
        /// </summary>
        [Import]
        private IUserInteractionService userInteractionService;
        [Import]
        private IComponentCompositionService compositionService;

        private StringItemWithID selectedAttachment;
        private StringItemWithID selectedPart;
        private StringItemWithID selectedParameter;
        private string title;


        public ObservableCollection<StringItemWithID> Attachments { get; } = new ObservableCollection<StringItemWithID>();
        public ObservableCollection<StringItemWithID> Parts { get; } = new ObservableCollection<StringItemWithID>();
        public ObservableCollection<StringItemWithID> Parameters { get; } = new ObservableCollection<StringItemWithID>();

        /// <summary>
        /// These are lookup sources for the Selected* properties. Component types are matched on
        /// ID, while assignees and states are matched on Item text.
        /// </summary>
        public ObservableCollection<StringItemWithID> AllowedComponentTypes { get; } = new ObservableCollection<StringItemWithID>();
        public ObservableCollection<StringItemWithID> AllowedAssigns { get; } = new ObservableCollection<StringItemWithID>();
        public ObservableCollection<StringItemWithID> AllowedStates { get; } = new ObservableCollection<StringItemWithID>();


        public PartRequestPropertiesViewModel(PartRequestTaskItem request, IPartRequestDataProvider dataProvider, bool isNew)
        {
            this.dataProvider = dataProvider;

            this.request = request;
            IsNew = isNew;

            // Edits are made on this object, not on request, which is only the source of the
            // starting values.
            CopyFrom(request);

            LoadedCommand = new RelayCommand<object>(DoLoaded);
            // Execute does nothing. Only the can-execute check, IsValidState, matters, and it
            // enables the apply action when the data is valid.
            ApplyCommand = new RelayCommand<object>(_ => { }, IsValidState);

            SaveAttachmentCommand = new RelayCommand<StringItemWithID>(DoSaveAttachment);
            AddAttachmentCommand = new RelayCommand<object>(DoAddAttachment);
            // The remove commands are enabled only while a row of their list is selected.
            RemoveAttachmentCommand = new RelayCommand<object>(DoRemoveAttachment, _ => SelectedAttachment != null);

            AddPartCommand = new RelayCommand<object>(DoAddPart);
            RemovePartCommand = new RelayCommand<object>(DoRemovePart, _ => SelectedPart != null);

            AddParameterCommand = new RelayCommand<object>(DoAddParameter);
            RemoveParameterCommand = new RelayCommand<object>(DoRemoveParameter, _ => SelectedParameter != null);
        }


        public string Title
        {
            get { return title; }
            set { Set(ref title, value); }
        }

        /// <summary>
        /// A new request shows the Text_Auto resource in place of RequestId.
        /// </summary>
        public string RequestIdText => IsNew ? Properties.Resources.Text_Auto : RequestId.ToString();


        public StringItemWithID SelectedAttachment
        {
            get { return selectedAttachment; }
            set { Set(ref selectedAttachment, value); }
        }

        public StringItemWithID SelectedPart
        {
            get { return selectedPart; }
            set { Set(ref selectedPart, value); }
        }

        public StringItemWithID SelectedParameter
        {
            get { return selectedParameter; }
            // ClearEmptyParameters is passed to SetAndRun, so changing the selected row can drop
            // blank parameter rows.
            set { SetAndRun(ref selectedParameter, value, ClearEmptyParameters); }
        }

        /// <summary>
        /// Wraps the string RequiredToDate. A blank string reads as null; otherwise it is parsed
        /// with Convert.ToDateTime and the time part is dropped. Writing stores the round-trip "O"
        /// format, and null is stored as an empty string.
        /// </summary>
        public DateTime? RequiredByDate
        {
            get => string.IsNullOrWhiteSpace(RequiredToDate) ? (DateTime?)null : Convert.ToDateTime(RequiredToDate).Date;
            set => RequiredToDate = value?.ToString("O") ?? string.Empty;
        }

        public ICommand LoadedCommand { get; }
        public ICommand ApplyCommand { get; }

        public ICommand SaveAttachmentCommand { get; }
        public ICommand AddAttachmentCommand { get; }
        public ICommand RemoveAttachmentCommand { get; }

        public ICommand AddPartCommand { get; }
        public ICommand RemovePartCommand { get; }

        public ICommand AddParameterCommand { get; }
        public ICommand RemoveParameterCommand { get; }

        public bool IsNew { get; }
        /// <summary>
        /// These auto-properties raise no change notification of their own.
        /// HandleSelectedComboProperty sets them.
        /// </summary>
        public StringItemWithID SelectedComponentType { get; private set; }
        public StringItemWithID SelectedAssignee { get; private set; }
        public StringItemWithID SelectedState { get; private set; }

        /// <summary>
        /// False while any closingBusyMonitor block is open, which means during an upload or
        /// download wait window.
        /// </summary>
        public bool CanClose => !closingBusyMonitor.IsBusy;

        /// <summary>
        /// Set before the view loads. DoLoaded uploads these entries through
        /// PreparedAttachmentsDataProvider.
        /// </summary>
        public IList<string> PendingAttachmentsFromSuppliers { get; set; }


        /// <summary>
        /// Recomputes all three combo selections. OnPropertyChanged reacts only when the source
        /// properties change, not when the Allowed* lists change.
        /// </summary>
        public void ResetSelectedItems()
        {
            HandleSelectedComboProperty("ComponentTypeGuid");
            HandleSelectedComboProperty("Assignee");
            HandleSelectedComboProperty("State");
        }


        /// <summary>
        /// There is no object-level error. Per-field messages come from the indexer.
        /// </summary>
        string IDataErrorInfo.Error => null;
        string IDataErrorInfo.this[string propertyName] => ValidateProperty(propertyName);


        /// <summary>
        /// Valid means Manufacturer and ManufacturerPartNumbers are not blank and no two parameters
        /// share an ID.
        /// </summary>
        private bool IsValidState(object o)
        {
            return ValidateProperty("Manufacturer") == null
                   && ValidateProperty("ManufacturerPartNumbers") == null
                   && ValidateUniqueParameters() == null;
        }

        /// <summary>
        /// Returns null when valid. Otherwise it returns the localized prompt, with the field label
        /// taken from PartRequestPropertyToLabelMapper.
        /// </summary>
        private string ValidateProperty(string propertyName)
        {
            string invalID = GetEmptyRequiredProperty(propertyName);
            if (invalID != null)
                return string.Format(Properties.Resources.ErrorMsg_PleaseEnterFieldValue, PartRequestPropertyToLabelMapper.GetResourceString(propertyName));

            return null;
        }

        /// <summary>
        /// Returns the property name when the property is required and blank, or null otherwise.
        /// Property names without a case here are never required.
        /// </summary>
        private string GetEmptyRequiredProperty(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(Manufacturer):
                    if (string.IsNullOrWhiteSpace(Manufacturer))
                        return propertyName;
                    break;
                case nameof(ManufacturerPartNumbers):
                    if (string.IsNullOrWhiteSpace(ManufacturerPartNumbers))
                        return propertyName;
                    break;
            }
            return null;
        }


        internal string ValidateUniqueParameters()
        {
            // Groups by ID using default string equality, so matching is exact and case-sensitive.
            // For example, IDs "A", "B", "A" give duplicates {"A"} and the message lists " - A" on
            // its own line.
            var duplicates = Parameters.GroupBy(parameter => parameter.ID).Where((sameParams) => sameParams.Count() > 1).Select(sameParams => sameParams.Key);
            if (!duplicates.Any())
                return null;

            return string.Format(Properties.Resources.ErrorMsg_NonUniqueParameters,
                string.Join(Environment.NewLine, duplicates.Select(p => " - " + p)));
        }

        /// <summary>
        /// Called from the grid's cell validation. Only edits to the ID column with a non-blank
        /// value are checked.
        /// </summary>
        internal string ValidateNewItemValue(StringItemWithID item, string property, string newValue)
        {
            if (property != nameof(StringItemWithID.ID) || string.IsNullOrWhiteSpace(newValue))
                return null;

            // The row being edited is left out by reference, and the rest are compared ignoring
            // case. For example, an existing "Voltage" makes a new value "voltage" in another row
            // fail with " - voltage".
            var duplicates = Parameters.Where(p => p != item && string.Equals(p.ID, newValue, StringComparison.InvariantCultureIgnoreCase));
            if (duplicates.Count() < 1)
                return null;

            return string.Format(Properties.Resources.ErrorMsg_NonUniqueParameters, " - " + newValue);
        }


        protected override void OnPropertyChanged(string propertyName)
        {
            // The base call runs first so that change notification goes out before the combo
            // selection is synced again.
            base.OnPropertyChanged(propertyName);

            HandleSelectedComboProperty(propertyName);
        }

        private void HandleSelectedComboProperty(string propertyName)
        {
            if (propertyName == nameof(ComponentTypeGuid))
            {
                // Matched by ID against ComponentTypeGuid, ignoring case. ComponentTypeHrid is
                // copied only when the match has non-blank Item text. ComponentTypeHrid is not one
                // of the names handled here, so this does not recurse.
                SelectedComponentType = AllowedComponentTypes.FirstOrDefault(i => string.Equals(i.ID, ComponentTypeGuid, StringComparison.OrdinalIgnoreCase));

                if (!string.IsNullOrWhiteSpace(SelectedComponentType?.Item))
                    ComponentTypeHrid = SelectedComponentType?.Item;
            }
            else if (propertyName == nameof(Assignee))
            {
                SelectedAssignee = AllowedAssigns.FirstOrDefault(i => string.Equals(i.Item, Assignee, StringComparison.OrdinalIgnoreCase));
            }
            else if (propertyName == nameof(State))
            {
                SelectedState = AllowedStates.FirstOrDefault(i => string.Equals(i.Item, State, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// A data provider for supplier attachments. Upload calls and the session handle go to the
        /// main provider, but download URLs are returned unchanged. Browsing parts is not supported
        /// and throws.
        /// </summary>
        private class PreparedAttachmentsDataProvider : IPartRequestDataProvider
        {
            private readonly IPartRequestDataProvider mainDataProvider;

            public PreparedAttachmentsDataProvider(IPartRequestDataProvider main)
            {
                mainDataProvider = main;
            }

            public IEnumerable<StringItemWithID> BrowsePartItems()
            {
                throw new InvalidOperationException();
            }

            public string GetBeginUploadAttachmentURL() => mainDataProvider.GetBeginUploadAttachmentURL();
            public string GetCurrentSessionHandle() => mainDataProvider.GetCurrentSessionHandle();
            public string GetDownloadAttachmentURL(string attachmentUrl) => attachmentUrl; // use straight url for supplier attachments
            public string GetUploadAttachmentURL() => mainDataProvider.GetUploadAttachmentURL();
        }

        /// <summary>
        /// Runs once the view loads, and only when supplier attachments are waiting. Uploaded items
        /// are added through UploadAttachmentsTaskCompleted.
        /// </summary>
        private void DoLoaded(object obj)
        {
            if (PendingAttachmentsFromSuppliers == null || !PendingAttachmentsFromSuppliers.Any())
                return;

            // The busy block covers the blocking ShowDialog, so the dialog cannot close while the
            // wait window is open.
            using (closingBusyMonitor.DeclareBusyBlock())
            {
                var downloadManger = new AttachmentsFromSuppliersUploadManager(new PreparedAttachmentsDataProvider(dataProvider), PendingAttachmentsFromSuppliers);
                // Fills the manager's own MEF imports before it is used.
                compositionService.SatisfyImportsOnce(downloadManger);

                // Captured here on the UI thread so the continuation can safely change the
                // Attachments collection.
                var uiThreadScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                downloadManger.AsyncTask.ContinueWith(UploadAttachmentsTaskCompleted, uiThreadScheduler);

                var downloadWindow = new PleaseWaitView(downloadManger) {Title = Properties.Resources.Text_PreparedAttachments};
                downloadWindow.ShowDialog();
            }
        }

        private void DoSaveAttachment(StringItemWithID item)
        {
            // Items without an ID have nothing to download and are skipped.
            if (string.IsNullOrEmpty(item?.ID))
                return;

            var saveFileWindow = new SaveFileDialog() { FileName = item.Item };
            if (saveFileWindow.ShowDialog() == true)
            {
                using (closingBusyMonitor.DeclareBusyBlock())
                {
                    // The manager gets one entry made of the attachment ID and the chosen path
                    // joined with "|", for example "id|path".
                    var downloadManger = new AttachmentsDownloadManager(dataProvider, new[] {string.Join("|", item.ID, saveFileWindow.FileName)});
                    var uiThreadScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    downloadManger.AsyncTask.ContinueWith(DownloadAttachmentTaskCompleted, uiThreadScheduler);

                    var downloadWindow = new PleaseWaitView(downloadManger) { Title = Properties.Resources.Text_DownloadAttachment };
                    downloadWindow.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Reading Result brings any task exception to the surface. The filter returns true on
        /// every path, so each failure is shown and logged here and not rethrown.
        /// </summary>
        private void DownloadAttachmentTaskCompleted(Task<IList<StringItemWithID>> task)
        {
            // Everything completed already, no further processing of result required for now
            try { _ = task.Result; } catch (Exception ex) when (HandledCommonTaskExceptions(ex)) { Logger.Debug(ex, null); Logger.Debug("Save attachment action is failed!"); }
        }

        private void DoAddAttachment(object obj)
        {
            // Multiple files can be chosen, and all of the chosen paths go to a single upload
            // manager.
            var openFileWindow = new OpenFileDialog() { Multiselect = true };
            if (openFileWindow.ShowDialog() == true)
            {
                using (closingBusyMonitor.DeclareBusyBlock())
                {
                    var uploadManger = new AttachmentsUploadManager(dataProvider, openFileWindow.FileNames);
                    var uiThreadScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    uploadManger.AsyncTask.ContinueWith(UploadAttachmentsTaskCompleted, uiThreadScheduler);

                    var uploadWindow = new PleaseWaitView(uploadManger) {Title = Properties.Resources.Text_UploadAttachments};
                    uploadWindow.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. Returned items are appended to Attachments; on failure nothing is
        /// added and the error is reported by HandledCommonTaskExceptions.
        /// </summary>
        private void UploadAttachmentsTaskCompleted(Task<IList<StringItemWithID>> getItemsTask)
        {
            try
            {
                // Append everything that was added already
                var result = getItemsTask.Result;
                foreach (var i in result)
                    Attachments.Add(i);

                Logger.Debug($"Added new {result.Count} attachment(s).");
            }
            catch (Exception ex) when (HandledCommonTaskExceptions(ex))
            {
                Logger.Debug(ex, null);
                Logger.Debug("Unexpected error occured on add attachments action!");
            }
        }

        private void DoRemoveAttachment(object obj)
        {
            // The command is enabled only with a selection. After removing it, the first remaining
            // attachment is selected, or null if the list is empty.
            Attachments.Remove(SelectedAttachment);
            // Reset selection
            SelectedAttachment = Attachments.FirstOrDefault();
        }

        private void DoAddPart(object obj)
        {
            // Parts from the browse that are already present are skipped by exact ID comparison. A
            // part repeated within the browse result is added once, because its first copy is
            // already in Parts when the second is checked.
            var sourceParts = dataProvider.BrowsePartItems();
            if (!sourceParts.Any())
                return;

            foreach (var part in sourceParts)
            {
                if (!Parts.Any(p => p.ID == part.ID))
                    Parts.Add(part);
            }
        }

        private void DoRemovePart(object obj)
        {
            Parts.Remove(SelectedPart);
            // Reset selection
            SelectedPart = Parts.FirstOrDefault();
        }



        /// <summary>
        /// Removes parameter rows whose ID and Item are both blank. If nothing is then selected and
        /// rows remain, the last row is selected.
        /// </summary>
        private void ClearEmptyParameters()
        {
            // Skip instantly if on creating parameter in throttling
            if (parametersBusyMonitor.IsBusy)
                return;

            // Copied to an array first, because removing items while enumerating the live
            // collection would break the enumeration.
            var toRemove = Parameters.Where(p => string.IsNullOrWhiteSpace(p.ID) && string.IsNullOrWhiteSpace(p.Item)).ToArray();
            for (int i = toRemove.Length - 1; i >= 0; i--)
                Parameters.Remove(toRemove[i]);    // it could be even one parameter selected
            if (SelectedParameter == null && Parameters.Any())
                SelectedParameter = Parameters.Last();   // Do not reselect in the middle of input
        }

        private void DoAddParameter(object obj)
        {
            // Cleanup at first
            ClearEmptyParameters();
            // Each new row gets a fresh upper-case GUID string as its Tag.
            var parameter = new StringItemWithID(string.Empty, string.Empty) { Tag = Helpers.NewGuidUpperString() };
            Parameters.Add(parameter);
            // The selection is made inside the busy block so that the ClearEmptyParameters run
            // started by the selection skips, and does not delete the blank row just added.
            using (parametersBusyMonitor.DeclareBusyBlock())
                SelectedParameter = parameter;
        }

        private void DoRemoveParameter(object obj)
        {
            // The command is enabled only with a selection. Afterwards the first remaining row, or
            // null, is selected.
            Parameters.Remove(SelectedParameter);
            // Reset selection
            SelectedParameter = Parameters.FirstOrDefault();
        }

        /// <summary>
        /// Used as an exception filter, and it returns true on every path, so the catch always
        /// takes the exception. A plain cancellation is silent. An AggregateException is flattened
        /// and its base message shown unless that base is a cancellation. Any other exception is
        /// logged and its message shown.
        /// </summary>
        private bool HandledCommonTaskExceptions(Exception ex)
        {
            if (ex is OperationCanceledException)
                return true;
            if (ex is AggregateException agr)
            {
                var requestError = agr.Flatten()?.GetBaseException();
                if (!(requestError is OperationCanceledException))
                    userInteractionService.ShowErrorMessage(requestError?.Message ?? agr.Message);
                return true;
            }
            Logger.Debug("Unexpected error occured on add attachments action:" + ex.Message);
            userInteractionService.ShowErrorMessage(ex.Message);
            return true;
        }
    }
}
