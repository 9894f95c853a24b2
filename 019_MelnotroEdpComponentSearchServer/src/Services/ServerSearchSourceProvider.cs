/*
 * Builds and holds the current server search source plus three model search sources (footprint,
 * schematic, 3D model), choosing a REST-based or a vault-based implementation from the
 * connection's features. Each UpdateSearchSource call asks the connections provider for the
 * current server; when there is none, it falls back to an offline connection read from a cached
 * XML file. That file is written after a source is built for an online, REST-capable connection.
 * The source is rebuilt only when the connection disappears or its offline state or Id changes,
 * and each rebuild clears caches, invalidates sessions and notifies the generic components
 * service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services.SearchServiceRest;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services.VaultService;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Gui;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    internal class ServerSearchSourceProvider : IServerSearchSourceProvider
    {
        /// <summary>
        /// The feature name is checked on the connection twice: to pick the REST source over the
        /// vault source, and to decide whether the connection is worth saving for offline use.
        /// </summary>
        private const string RestSearchSupportFeature = "RestSearchSupport";
        private readonly IAfsConnectionsProvider connectionsProvider;
        private readonly ServerRelatedDetails serverRelatedDetails;
        private readonly IUiDispatcher dispatcher;
        private readonly IInternalOptions internalOptions;
        private readonly IGenericComponentsInternalService genericComponentsInternalService;
        /// <summary>
        /// Null before the first build, after a null connection, for an offline server that is not
        /// known, and for an offline REST source that has no cached components.
        /// </summary>
        private IServerSearchSource searchSource;
        /// <summary>
        /// Replaced with three entries (footprint, schematic, 3D model) whenever a source is built
        /// online or a vault source is built. It is cleared for an unknown offline server and left
        /// as it was when an offline REST source is built.
        /// </summary>
        private readonly List<IServerModelsSearchSource> modelsSources = new List<IServerModelsSearchSource>();
        /// <summary>
        /// Offline fallback read from the last-connection file. It is reset to null whenever the
        /// provider reports a current server, so the file is read again on the next disconnect.
        /// </summary>
        private IAfsConnectionInfo offlineConnectionInfo;

        public ServerSearchSourceProvider(IAfsConnectionsProvider connectionsProvider,
            ServerRelatedDetails serverRelatedDetails, 
            IUiDispatcher dispatcher, 
            IInternalOptions internalOptions,
            IGenericComponentsInternalService genericComponentsInternalService)
        {
            this.connectionsProvider = connectionsProvider;
            this.serverRelatedDetails = serverRelatedDetails;
            this.dispatcher = dispatcher;
            this.internalOptions = internalOptions;
            this.genericComponentsInternalService = genericComponentsInternalService;
        }

        /// <summary>
        /// Returns null when the file is missing, or when it lacks the server URL or the search
        /// service URL. Otherwise it wraps the saved server URL, search URL, server Id, server name
        /// and user Id.
        /// </summary>
        public static IAfsConnectionInfo GetOfflineConnectionInfo()
        {
            var connectionFileName = GetLastConnectionFilePath();
            if (!File.Exists(connectionFileName))
                return null;

            var doc = new XmlDocument();
            // With no resolver, external resources that the file refers to are not fetched while
            // it loads.
            doc.XmlResolver = null;
            doc.Load(connectionFileName);
            LastConnectionInfo c;
            // The loaded document is serialized back to text and fed to XmlSerializer, so
            // deserialization reads the same document that XmlDocument parsed.
            using (var rd = new StringReader(doc.OuterXml))
            {
                var serializer = new XmlSerializer(typeof(LastConnectionInfo));
                using (var reader = new XmlTextReader(rd))
                {
                    reader.XmlResolver = null;
                    c = (LastConnectionInfo)serializer.Deserialize(reader);
                    reader.Close();
                }
                rd.Close();
            }

            if (string.IsNullOrEmpty(c.ServerUrl) || string.IsNullOrEmpty(c.SearchServiceUrl))
                return null;

            return new OfflineConnectionInfo(c.ServerUrl, c.SearchServiceUrl, c.ServerGuid, c.ServerName, c.UserGuid);
        }

        /// <summary>
        /// Same refresh as GetSearchSources, with the model sources discarded.
        /// </summary>
        public IServerSearchSource GetSearchSource() => GetSearchSources(out _);

        /// <summary>
        /// Refreshes before returning. The model collection is a read-only view over the live list,
        /// so a later rebuild changes what an earlier caller sees.
        /// </summary>
        public IServerSearchSource GetSearchSources(out IReadOnlyCollection<IServerModelsSearchSource> modelsSources)
        {
            UpdateSearchSource();
            modelsSources = this.modelsSources.AsReadOnly();
            return searchSource;
        }

        public void UpdateSearchSource()
        {
            var info = connectionsProvider.GetCurrentServer();
            if (info != null)
            {
                // Dropping the cached fallback means a later disconnect reads the file again,
                // picking up whatever this online session saved.
                offlineConnectionInfo = null;
            }
            else
            {
                // ... if the previously we failed to get the server that means that server used the previous time
                if (offlineConnectionInfo == null)
                    offlineConnectionInfo = GetOfflineConnectionInfo();
            }

            // When there is neither a live server nor a readable file, null is passed, and that
            // disposes any existing source.
            RecreateSearchSource(info ?? offlineConnectionInfo);
        }
        
        /// <summary>
        /// Only sources that implement ICacheControl drop their memory cache; sessions are
        /// invalidated on every source regardless.
        /// </summary>
        public void ClearMemoryCache()
        {
            (searchSource as ICacheControl)?.ClearMemoryCache();
            ForgetCachedSession();
        }

        public void OnServerFoldersUpdated(List<string> guids)
        {
            (searchSource as ICacheControl)?.OnServerFoldersUpdated(guids);
        }

        /// <summary>
        /// Disposes the main source and every model source currently in the list.
        /// </summary>
        public void Dispose()
        {
            searchSource?.Dispose();
            modelsSources.ForEach(item => item.Dispose());
        }

        public void RefreshGenericServiceInfo()
        {
            // Skipped while no source exists, so the generic service keeps its last source until a
            // new one is built.
            if (searchSource != null)
                genericComponentsInternalService?.OnSearchSourceUpdated(searchSource);
        }

        public void RetrieveLifeCycleStates()
        {
            // Lifecycle states are only requested from an online source.
            if (searchSource != null && !searchSource.IsOffline)
                searchSource.RetrieveLifeCycleStates();
        }

        private static string GetLastConnectionFilePath()
        {
            /*
             * When server is disconnected the component panel allows you to use all the features while being offline.
             * For that to work the panel stores a separate xml file where the last used server's id/name is stored.
             */
            return Path.Combine(Melnotro.Edp.Search.Common.X2.Utils.GetSpecialFolderMelnotroAllUserApplicationData(), "ComponentPanelCache", "lastconnection.data");
        }

        /// <summary>
        /// Checks the server settings held by the DXP server manager for an entry with this Id; any
        /// match counts as known.
        /// </summary>
        private static bool IsKnownServer(string vaultGuid)
        {
            /*
             * In order to be able to work offline we need to know the server Id and Name.
             * Such information is cached by the AFS panel in "lastconnection.data" file or
             * it is among the list of know servers in DxpServers.DxpSettings file.
             * This method figures it out if that information is available given the Id of the server.
             */
            var vault = EDP.Utils.GetDXPServerManager().GetServersSettings().GetServerById(vaultGuid);
            return vault != null;
        }
        
        /// <summary>
        /// Builds on the first call. Afterwards it rebuilds on a null connection, an online/offline
        /// switch, a different Id, or an offline connection whose server is unknown. Example: the
        /// source is online for server A and the connection becomes offline for A. IsOffline
        /// differs, so the source is rebuilt; if A is known, a new source is created, otherwise the
        /// result is null.
        /// </summary>
        private void RecreateSearchSource(IAfsConnectionInfo connectionInfo)
        {
            if (searchSource == null)
            {
                DoCreateSearchSource(connectionInfo);
            }
            else
            {
                if (connectionInfo == null ||
                    searchSource.IsOffline != connectionInfo.IsOffline ||
                    searchSource.Guid != connectionInfo.Id ||
                    connectionInfo.IsOffline && !IsKnownServer(connectionInfo.Id))
                {
                    // The old source is disposed and nulled before the new one is created, so a
                    // creation that yields nothing leaves no stale source behind.
                    searchSource.Dispose();
                    searchSource = null;
                    DoCreateSearchSource(connectionInfo);
                }
            }
        }

        private void DoCreateSearchSource(IAfsConnectionInfo connectionInfo)
        {
            // A null connection leaves the source null, and nothing is saved or refreshed.
            if (connectionInfo == null)
                return;

            // searchSource is already null here, so in effect this invalidates the sessions of the
            // previous model sources before they are replaced.
            ClearMemoryCache();
            // Goes ahead when online, or when offline for a server listed in the server settings;
            // an unknown offline server gets no source.
            if (!connectionInfo.IsOffline || IsKnownServer(connectionInfo.Id))
            {
                // rest search source is available when session service is available
                // in this case the offline state is known to the component panel and it is cached in client
                // in this case the rest search source does not work offline
                if (connectionInfo.IsFeatureSupported(RestSearchSupportFeature) && !connectionInfo.IsContentVault)
                {
                    // The REST path is taken only when the connection advertises the REST feature
                    // and is not a content vault.
                    var restSource = new SearchServerRestSearchSource(connectionInfo, dispatcher,
                        serverRelatedDetails, internalOptions);

                    try
                    {
                        // An offline REST source is kept only if its vault client has cached
                        // components. Example: offline with an empty cache gives null, and the
                        // finally block disposes the unused instance.
                        searchSource = restSource.IsOffline &&
                                       !restSource.VaultClient.HasCachedComponents()
                            ? null
                            : restSource;

                        // Model sources are only built for an online REST source.
                        if (!restSource.IsOffline)
                        {
                            modelsSources.Clear();
                            modelsSources.Add(new ServerSearchRestModelsSearchSource(connectionInfo,
                                dispatcher, serverRelatedDetails, ModelKind.Footprint));
                            modelsSources.Add(new ServerSearchRestModelsSearchSource(connectionInfo,
                                dispatcher, serverRelatedDetails, ModelKind.Schematic));
                            modelsSources.Add(new ServerSearchRestModelsSearchSource(connectionInfo,
                                dispatcher, serverRelatedDetails, ModelKind.Pcb3DModel));
                        }
                    }
                    finally
                    {
                        // Disposes the REST source when it was rejected, or when an exception
                        // arrives before it was assigned.
                        if (searchSource == null)
                        {
                            restSource.Dispose();
                        }
                    }
                }
                else
                {
                    // The vault path builds the main source and all three model sources whether
                    // online or offline, since offline only reaches this point for a known server.
                    searchSource = new VaultServerSearchSource(connectionInfo, dispatcher, serverRelatedDetails, internalOptions);
                    modelsSources.Clear();
                    modelsSources.Add(new VaultServerModelsSearchSource(connectionInfo, dispatcher,
                        serverRelatedDetails, ModelKind.Footprint));
                    modelsSources.Add(new VaultServerModelsSearchSource(connectionInfo, dispatcher,
                        serverRelatedDetails, ModelKind.Schematic));
                    modelsSources.Add(new VaultServerModelsSearchSource(connectionInfo, dispatcher,
                        serverRelatedDetails, ModelKind.Pcb3DModel));
                }
            }
            else
            {
                // Offline with an unknown server: nothing to search, so both the source and the
                // model list end up empty.
                searchSource = null;
                modelsSources.Clear();
            }

            // Saving filters out offline and non-REST connections itself, so it is called for
            // every non-null connection.
            SaveLastConnectedServer(connectionInfo);
            RefreshGenericServiceInfo();
        }

        /// <summary>
        /// Only online connections that support REST search are written, so the file always
        /// describes the last REST server that was reached online.
        /// </summary>
        private void SaveLastConnectedServer(IAfsConnectionInfo connectionInfo)
        {
            if (connectionInfo == null || connectionInfo.IsOffline || !connectionInfo.IsFeatureSupported(RestSearchSupportFeature))
                return;
            /*
             * When server is disconnected the component panel allows you to use all the features while being offline.
             * For that to work we need to store the last server's Id and Name.
             * Those are also cached by VaultClient but it seems as a hack, so put it in our own little file.
             */
            var connectionInfoToSave = LastConnectionInfo.Create(connectionInfo);
            // The object is serialized into memory, loaded into an XmlDocument, and saved to the
            // file, overwriting any earlier save.
            var doc = new XmlDocument();
            var serializer = new XmlSerializer(connectionInfoToSave.GetType());
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, connectionInfoToSave);
                stream.Position = 0;
                doc.Load(stream);

                var connectionFileName = GetLastConnectionFilePath();
                // Creates the cache folder on first use so that Save does not fail on a missing
                // directory.
                Directory.CreateDirectory(Path.GetDirectoryName(connectionFileName));
                doc.Save(connectionFileName);
                stream.Close();
            }
        }

        /// <summary>
        /// Invalidates the session of the main source, if any, and of every model source.
        /// </summary>
        private void ForgetCachedSession()
        {
            searchSource?.InvalidateSession();
            modelsSources.ForEach(item => item.InvalidateSession());
        }
    }
}
