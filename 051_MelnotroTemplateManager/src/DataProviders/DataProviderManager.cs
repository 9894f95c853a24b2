/*
 * Keeps one data provider per template kind and routes template list requests, cache invalidation
 * and server events to them. Requests carrying a kind set use the registered providers for those
 * kinds and skip the others. Listing local templates for editing scans a folder on a background
 * task and completes the result on the WPF dispatcher. Raw vault search answers become server
 * template infos, using the vault and async result stored in the query context.
 */
using System;
using System.Collections.Generic;
using Melnotro.TemplateManager.Common;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.TemplateManager.Common.Interfaces;
using Melnotro.TemplateManager.DataInfo;
using Melnotro.Dxp.Classes;
using System.Windows; 
using System.Windows.Threading;

namespace Melnotro.TemplateManager.DataProviders
{
    public partial class DataProviderManager
    {
        /// <summary>
        /// Context keys used to read the async result and the vault back from a raw search answer.
        /// </summary>
        const string ParameterNameTemplatesAsyncResult = "TemplatesAsyncResult";
        const string ParameterNameVault = "Vault";

        /// <summary>
        /// Dictionary.Add throws ArgumentException if a second provider registers the same kind.
        /// </summary>
        Dictionary<RT_Workspace.TTemplateKind, DataProviderBase> registry = new Dictionary<RT_Workspace.TTemplateKind, DataProviderBase>();
        
        public DataProviderManager()
        {
            RegisterDataProviders();
        }
  
        /// <summary>
        /// Synchronous: each matching provider fills the same shared list, in kind-set order.
        /// </summary>
        public RT_CommonInterfaces.IInterfaces GetTemplateList(RT_Workspace.TTemplateSource source, RT_Workspace.TTemplateKindSet kinds, bool forceRefresh)
        {
            DXP.ADInterfaces result = new DXP.ADInterfaces();
            GetDataProviderList(kinds).ForEach(i => i.FillTemplateList(source, forceRefresh, result));
            return result;
        }

        /// <summary>
        /// Succeeds at once with an empty list when the path is empty or not an existing folder, or
        /// when no requested kind has a provider. Otherwise the extensions are gathered on the
        /// calling thread, and the result is returned before the background task fills it.
        /// </summary>
        public ITemplatesAsyncResult AsyncGetLocalTemplateListForEditing(RT_Workspace.TTemplateKindSet kinds, string path, Action<ITemplatesAsyncResult> callback)
        {
            var asyncResult = new TemplatesAsyncResult(callback);
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                asyncResult.SetSuccess();
                return asyncResult;
            }
            var dataProviderList = GetDataProviderList(kinds);
            if (!dataProviderList.Any())
            {
                asyncResult.SetSuccess();
                return asyncResult;
            }
            var fileInfoList = new List<Tuple<RT_Workspace.TTemplateKind, string[]>>();
            dataProviderList.ForEach(i => fileInfoList.Add(new Tuple<RT_Workspace.TTemplateKind, string[]>(i.Kind, Utils.GetTemplateFileExtensions(i.Kind, false))));

            var task = new Task(() => GetLocalTemplatesMethod(path, fileInfoList, asyncResult));
            task.Start();          
            return asyncResult;
        }

        /// <summary>
        /// Forwards to every registered provider, as do the disconnect and release handlers below.
        /// </summary>
        public void HandleConnectToServer()
        {
            foreach (var dataProvider in registry.Values)
            {
                dataProvider.HandleConnectToServer();
            }
        }

        public void HandleDisconnectFromServer()
        {
            foreach (var dataProvider in registry.Values)
            {
                dataProvider.HandleDisconnectFromServer();
            }
        }

        public void HandleReleaseCommited(string contentTypeGUID)
        {
            foreach (var dataProvider in registry.Values)
            {
                dataProvider.HandleReleaseCommited(contentTypeGUID);
            }
        }

        /// <summary>
        /// A kind without a registered provider is ignored.
        /// </summary>
        public void InvalidateCache(RT_Workspace.TTemplateSource source, RT_Workspace.TTemplateKind kind)
        {
            DataProviderBase dataProvider;
            if (registry.TryGetValue(kind, out dataProvider))
            {
                dataProvider.InvalidateCache(source);
            }
        }

        void RegisterDataProvider(DataProviderBase dataProvider)
        {
            registry.Add(dataProvider.Kind, dataProvider);
        }

        void RegisterDataProviders()
        {
            RegisterDataProvider(new DataProviderBOM());
            RegisterDataProvider(new DataProviderSchematic());
            RegisterDataProvider(new DataProviderDraftsmanSheet());               
            RegisterDataProvider(new DataProviderDraftsmanDocument());               
            RegisterDataProvider(new DataProviderProject());
            RegisterDataProvider(new DataProviderLayerStack());
            RegisterDataProvider(new DataProviderFootprint());
        }

        /// <summary>
        /// Follows the order of kinds.GetValues() and drops kinds without a provider, so the result
        /// can be empty.
        /// </summary>
        List<DataProviderBase> GetDataProviderList(RT_Workspace.TTemplateKindSet kinds)
        {
            var result = new List<DataProviderBase>();
            foreach (var kind in kinds.GetValues())
            {
                DataProviderBase dataProvider;
                if (registry.TryGetValue(kind, out dataProvider))
                {
                    result.Add(dataProvider);
                }
            }
            return result;
        }

        /// <summary>
        /// Searches only the top folder, once per extension, with the pattern "*" plus the
        /// extension; for example ".ab" gives "*.ab". Any exception stops the scan and becomes an
        /// error carrying its message, and templates added before it stay in the list.
        /// </summary>
        void GetLocalTemplatesMethod(string path, List<Tuple<RT_Workspace.TTemplateKind, string[]>> fileInfoList, TemplatesAsyncResult asyncResult)
        {
            var isSuccess = true;
            var errorMessage = string.Empty;
            try
            {
                foreach (var fileInfo in fileInfoList)
                {
                    fileInfo.Item2.SelectMany(i => Directory.GetFiles(path, "*" + i)).ToList().ForEach(i => asyncResult.TemplateList().Add(TemplateInfo.CreateLocal(fileInfo.Item1, string.Empty, i, string.Empty)));
                }
            }
            catch (Exception exception)
            {
                isSuccess = false;
                errorMessage = exception.Message;
            }
            
            // SetSuccess or SetError is queued through BeginInvoke on the application dispatcher,
            // so completion runs on the UI thread.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
                return;

            Action<TemplatesAsyncResult, bool, string> setResultAsync = (argAsyncResult, argIsSuccess, argErrorMessage) =>
            {
                if (argIsSuccess)
                    argAsyncResult.SetSuccess();
                else
                    argAsyncResult.SetError(argErrorMessage);
            };
            dispatcher.BeginInvoke(setResultAsync, asyncResult, isSuccess, errorMessage);
        }

        /// <summary>
        /// Ignores non-item results and missing context, and a failed search sets the error
        /// message. Otherwise it adds active revisions whose lifecycle state is known and not
        /// initial, then sets success.
        /// </summary>
        void HandleGetServerTemplateListFromRawSearchCallback(object asyncResult)
        {
            var itemsResult = asyncResult as Rt_EDMS.IULB_ItemsResult;
            if(itemsResult == null)
                return;           
            var context = itemsResult.GetContext();
            if (context == null)
                return;
            var vault = context.GetParameterIntf(ParameterNameVault) as Rt_EDMS.IEDMS_Vault;
            var asyncResultGn = context.GetParameterIntf(ParameterNameTemplatesAsyncResult) as TemplatesAsyncResult;
            if (!itemsResult.GetResult().GetSuccess())
            {
                asyncResultGn.SetError(itemsResult.GetResult().GetMessage());
                return;
            }
            var itemRevisionList  = itemsResult.GetItemRevisions();
            // A successful answer with no revision list completes with an empty list.
            if (itemRevisionList == null)
            {
                asyncResultGn.SetSuccess();
                return;
            }
            foreach (var itemRevision in itemRevisionList.GetEnumerable<Rt_EDMS.IULB_ItemRevision>().ToList())
            {
                if (itemRevision.GetIsActive())
                {
                    // A state GUID unknown to the vault is treated like an initial state, and the
                    // revision is skipped.
                    var lifeCycleState = vault.LifeCycleStateByGUID(itemRevision.GetLifeCycleStateGUID());
                    if (lifeCycleState == null || lifeCycleState.GetIsInitialState()) // Skip Initial status item revisions in LifeCycle.
                        continue;
                    // The kind comes from each revision's content type GUID, so a single search
                    // can produce several kinds, and the sub kind stays empty.
                    var templateKind = Utils.GetTemplateKindByContentTypeGuid(itemRevision.GetContentTypeGUID());
                    var ti = TemplateInfo.CreateServer(templateKind, string.Empty,
                                                       DXP.Utils.GetRevisionDisplayName(itemRevision, true),
                                                       DXP.Utils.GetRevisionDisplayName(itemRevision, false),
                                                       vault.GetVaultGUID(),
                                                       itemRevision.GetItemGUID(),
                                                       itemRevision.GetItemHRID(),
                                                       itemRevision.GetGUID(),
                                                       itemRevision.GetHRID(),
                                                       itemRevision.GetLifeCycleStateGUID(),
                                                       itemRevision.GetFolderGUID(),
                                                       itemRevision.GetDescription(),
                                                       DXP.Utils.GetRevisionNote(itemRevision),
                                                       string.Empty); 
                    asyncResultGn.TemplateList().Add(ti);
                }
            }
            asyncResultGn.SetSuccess();
        }
    }
}
