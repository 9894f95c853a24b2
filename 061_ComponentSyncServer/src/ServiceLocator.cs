/*
 * Creates and holds the services the sync UI depends on, and loads the server data they need in a
 * fixed order. Host-bound steps are queued on the current thread's dispatcher and awaited. The
 * lifecycle and revision naming loads each throw if their reload reports failure, so the later
 * steps never run on incomplete data.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using ComponentSync.Core;
using DXP;
using LibraryMigrator.Contracts;
// using LibraryMigrator.Contracts.DataSources; -- declared nowhere; none of its types is used
// using LibraryMigrator.Engine.Contracts; -- declared nowhere; none of its types is used
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.Services;
using Rt_EDMS;
using RT_LoggerInterfaces;

namespace ComponentSync.Server
{
    public class ServiceLocator
    {
        private static readonly ILogger log = LoggerManager.GetLogger();

        public ServiceLocator()
        {
            // X2Interactor only keeps this locator and reads ServerDataProvider when it is called,
            // so creating it before the provider is assigned does not matter.
            X2Interactor = new X2Interactor(this);
            DialogManager = new DialogManager();

            ServerDataProvider = new ComponentSyncServerDataProvider();
            ParameterValueConvertorFactory = EDP.Utils.CreateEDMS_ParameterValueConvertorFactory();
        }

        /// <summary>
        /// The setters are internal, so code in this assembly can swap an implementation after
        /// construction.
        /// </summary>
        public IX2Interactor X2Interactor { get; internal set; }
        public IServerDataProvider ServerDataProvider { get; internal set; }
        public IDialogManager DialogManager { get; internal set; }
        public IParameterValueConvertorFactory ParameterValueConvertorFactory { get; internal set; }

        public async Task LoadServerDataAsync()
        {
            DateTime start = DateTime.Now;
            log.Trace("Begin loading server data...");

            // Starting the UnifiedComponent server and initializing the provider come first, since
            // every later step reads from the provider or its Vault.
            await Dispatcher.CurrentDispatcher.InvokeAsync(() => GlobalVars.Client.StartServer("UnifiedComponent"));
            await Dispatcher.CurrentDispatcher.InvokeAsync(() => ServerDataProvider.Initialize());

            var lifeCycleDefinitionManager = ServerDataProvider.GetLifeCycleDefinitionManager();
            if (!await lifeCycleDefinitionManager.ReloadDataAsync(ServerDataProvider.Vault))
            {
                throw new Exception("Failed to load lifecycle definitions.");
            }
            var revisionNamingSchemeManager = ServerDataProvider.GetRevisionNamingSchemeManager();
            if (!await revisionNamingSchemeManager.ReloadDataAsync(ServerDataProvider.Vault))
            {
                throw new Exception("Failed to load revision naming schemes.");
            }

            await ServerDataProvider.ReloadComponentTypeTagListAsync();
            await ServerDataProvider.ReloadFolderListAsync();
            await Dispatcher.CurrentDispatcher.InvokeAsync(() => ServerDataProvider.ReloadComponentTemplateInfoList());
            await Dispatcher.CurrentDispatcher.InvokeAsync(() => ServerDataProvider.ReloadAssociatedComponentTemplateList());

            DateTime end = DateTime.Now;
            // Elapsed time is measured with wall-clock DateTime.Now and logged in seconds.
            log.Trace($"Finished loading server data (took {(end - start).TotalSeconds} seconds).");
        }
    }
}
