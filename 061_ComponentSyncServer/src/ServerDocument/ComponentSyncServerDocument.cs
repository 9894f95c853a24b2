/*
 * Implements the editor document for synchronization configurations. It owns a view whose WPF
 * DataContext holds the MainViewModel, loads and saves the configuration file, and tracks whether
 * the document is modified. Initialize builds a configuration from the document kind and wires the
 * view model's events, and FileLoad swaps in a view model built from the loaded file. When closing
 * starts, usage statistics for saved part sync documents go to the analytics monitor, and Dispose
 * announces destruction and disposes the form.
 */
using Melnotro.Controls.Wpf;
using ComponentSync.Core;
using ComponentSync.Core.Configuration;
using ComponentSync.Server.Resources;
using ComponentSync.Server.ViewModels;
using DXP;
using RT_AnalyticsMonitorInterface;
using RT_ClientServerInterface;
using RT_LoggerInterfaces;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace ComponentSync.Server.ServerDocument
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class ComponentSyncServerDocument : DXP.ServerDocument, IDisposable
    {
        private static readonly ILogger log = LoggerManager.GetLogger();

        /// <summary>
        /// Counts consecutive SetBeingClosed(true) calls so OnClosing runs once per close attempt;
        /// a false call resets it.
        /// </summary>
        private int beingClosedCalledTimes = 0;

        private readonly IAnalyticsMonitor analyticsMonitor = ComponentSync.Core.Utility.GetAnalyticMonitor();

        public ComponentSyncServerDocument(IServerModule argServerModule, string kind, string fileName)
            : base(argServerModule, kind, fileName)
        {
            log.Debug("Creating new document '" + fileName + "'");

            View = new ComponentSyncServerDocumentView("ComponentSyncConfigEditor", this);
            GlobalVars.Client.BroadcastNotification(new DocumentNotification((int)AppSystemNotification.NOTIFY_ALL_DOCS, this));
        }

        /// <summary>
        /// Stored as the DataContext of the form's WPF MainView, so setting it rebinds the whole UI
        /// to the new view model.
        /// </summary>
        public ViewModels.MainViewModel MainViewModel
        {
            get { return View.MainViewModel; }
            private set { View.MainViewModel = value; }
        }

        #region ------------  View management  ------------

        public ComponentSyncServerDocumentView View { get; private set; }

        #endregion

        /// <summary>
        /// Everything before the await runs synchronously, so the view model, its event handlers
        /// and the view are in place when the caller returns. Only a file that does not exist yet
        /// gets defaults from InitializeAsync here. An existing file is filled through FileLoad,
        /// whose RecreateMainViewModel runs InitializeAsync itself.
        /// </summary>
        public async void Initialize()
        {
            SynchronizationConfiguration configuration = this.CreateConfiguration();
            MainViewModel = CreateMainViewModel(configuration);
            MainViewModel.DocumentModified += this.OnDocumentModified;
            MainViewModel.SelectionChanged += this.OnSelectionChanged;
            AddView(View);
            var filePath = GetFileName();
            if (!File.Exists(filePath))
            {
                // this is a new document, so initialize default values
                log.Debug("'" + filePath + "' is new");
                await MainViewModel.InitializeAsync();
            }
        }

        #region ------------  Saving and Loading  ------------

        protected override bool FileLoad()
        {
            string filePath = GetFileName();
            if (!File.Exists(filePath))
            {
                // A missing file counts as success, so a new document opens with the defaults set
                // by Initialize.
                return true; // this is fine for the new file
            }
            log.Debug("Loading configuration file " + filePath);

            SynchronizationConfiguration configuration;
            try
            {
                using (new WaitCursor())
                {
                    configuration = SynchronizationConfiguration.LoadFromFile(filePath);
                }
            }
            catch (Exception ex)
            {
                // Any load failure is logged with the full exception, reported to the user by file
                // name and returned as false, and the current view model is left untouched.
                log.Error($"Error occurred while loading '{filePath}': \n {ex}");
                MessageBox.ShowError(string.Format(LocalizedStrings.Error_AnErrorOccuredWhileOpeningDocument, Path.GetFileNameWithoutExtension(filePath)), "Error");
                return false;
            }
            SetModified(false);

            RecreateMainViewModel(configuration);
            return true;
        }

        protected override bool FileSave(string argKind)
        {
            string filePath = GetFileName();
            log.Debug("Saving file " + filePath);
            try
            {
                // FilePath is updated only after a successful write. A failure is logged and
                // rethrown, so SetModified(false) is not reached and the document stays modified.
                MainViewModel.Configuration.SaveToFile(filePath);
                MainViewModel.FilePath = filePath;
            }
            catch (Exception e)
            {
                log.Error($"Unexpected error while saving file {filePath}: \n{e}");
                throw;
            }
            SetModified(false);
            return true;
        }

        #endregion

        public override string SetFileName(string argFileName)
        {
            string result = base.SetFileName(argFileName);
            // Keeps the view model's FilePath in step with the host file name; it expects
            // MainViewModel to be set already.
            MainViewModel.FilePath = argFileName;

            return result;
        }

        public override void SetBeingClosed(bool argValue)
        {
            base.SetBeingClosed(argValue);

            if (argValue == true)
            {
                beingClosedCalledTimes++;

                // Example: the calls true, true, false, true run OnClosing on the first and fourth
                // calls only.
                if (beingClosedCalledTimes == 1)
                {
                    OnClosing();
                }
            }
            else
            {
                beingClosedCalledTimes = 0;
            }
        }

        private void OnClosing()
        {
            this.TrackStatistics(MainViewModel.Configuration);
        }

        /// <summary>
        /// Announces destruction to the host, then disposes the form, which detaches its WPF
        /// content first.
        /// </summary>
        public void Dispose()
        {
            GlobalVars.Client.BroadcastNotification(new DocumentNotification((int)AppSystemNotification.DOCUMENT_DESTROY, this));
            View.Frm.Dispose();
        }

        private void OnDocumentModified(object sender, EventArgs e)
        {
            SetModified(true);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            NotifyViews(new ViewNotification(ViewNotificationMessage.SERVER_OPERATION_REQUIRED));
        }

        /// <summary>
        /// The old handlers are removed first so the discarded view model can no longer mark this
        /// document modified. The new one gets the current file name before InitializeAsync runs.
        /// </summary>
        private async void RecreateMainViewModel(SynchronizationConfiguration configuration)
        {
            MainViewModel.DocumentModified -= this.OnDocumentModified;
            MainViewModel.SelectionChanged -= this.OnSelectionChanged;
            MainViewModel = CreateMainViewModel(configuration);
            MainViewModel.FilePath = GetFileName();
            MainViewModel.DocumentModified += this.OnDocumentModified;
            MainViewModel.SelectionChanged += this.OnSelectionChanged;
            await MainViewModel.InitializeAsync();
        }

        private MainViewModel CreateMainViewModel(SynchronizationConfiguration configuration)
        {
            return new MainViewModel(configuration);
        }

        #region --------------  New and Clear ---------------------

        /// <summary>
        /// The kind strings equal Constants.ComponentSyncDocumentKind and
        /// Constants.PartSyncDocumentKind; any other kind throws NotSupportedException.
        /// </summary>
        private SynchronizationConfiguration CreateConfiguration()
        {
            string documentKind = this.GetKind();
            switch (documentKind)
            {
                case "CmpSync":
                    return new ComponentSyncConfiguration();

                case "PrtSync":
                    return new PartSyncConfiguration();

                default:
                    throw new NotSupportedException("Not supported Kind of document: " + documentKind);
            }
        }

        #endregion

        #region ------------  Usage statistics  ------------

        /// <summary>
        /// Only saved part sync documents are reported; a missing or empty file name, or a
        /// component sync configuration, sends nothing.
        /// </summary>
        private void TrackStatistics(SynchronizationConfiguration configuration)
        {
            if (string.IsNullOrEmpty(this.GetFileName()) || !File.Exists(this.GetFileName()))
            {
                return;
            }

            if (configuration is PartSyncConfiguration partSync)
            {
                analyticsMonitor?.TrackFeatureValue("CustomParts", "SourcesCount", partSync.DataSources.Count);
                // Takes the size of each part table's price-break mapping and reports each
                // distinct size once. For example, tables with 3, 3 and 5 mappings report 3 and 5.
                var priceBreaksCounts = partSync.DataSources
                    .SelectMany(dataSource => dataSource.Tables.OfType<PartDataSourceTable>(), (dataSource, table) => table.PriceBreaksMapping)
                    .Select(priceBreaks => priceBreaks.Count())
                    .Distinct();
                foreach (var priceBreaksCount in priceBreaksCounts)
                {
                    analyticsMonitor?.TrackFeatureValue("CustomParts", "PriceBreaksCount", priceBreaksCount);
                }
                // Reports whether a scheduled task exists for this document.
                bool isScheduled = this.MainViewModel.GetScheduleService().GetTask() != null;
                analyticsMonitor?.TrackFeatureBoolean("CustomParts", "Scheduler", isScheduled);
            }
        }

        #endregion
    }
}
