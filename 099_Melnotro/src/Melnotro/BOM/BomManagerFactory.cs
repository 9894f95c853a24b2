/*
 * Builds BOM managers over a BomRepository for a project or a document, optionally paired with a
 * PCB document, through one lazily created singleton. Document lookups first ask the document's
 * server document for a manager it already owns, and only build a new one when none is found.
 * Project lookups always build a new manager. The proxy interface mirrors the plain one, but it
 * wraps each newly built manager in a ProxyBomManager and returns owned proxy managers as the
 * owner supplies them.
 */
using System;
using RT_Workspace;
using Melnotro.BOM;
using Melnotro.BOM.Proxy;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM
{
    public sealed class BomManagerFactory : IBomManagerFactory, IProxyBomManagerFactory
    {
        /// <summary>
        /// Private, so the only instance is the one FactoryInstance creates.
        /// </summary>
        private BomManagerFactory() { }

        /// <summary>
        /// Typed as IBomManagerFactory. Callers that need the proxy methods cast it to
        /// IProxyBomManagerFactory, which this class also implements.
        /// </summary>
        public static IBomManagerFactory Instance { get { return FactoryInstance.Value; } }

        #region IBomManagerFactory
        IBomManager IBomManagerFactory.GetManagerForProject(IProject project)
        {
            return GetManager(project);
        }

        IBomManager IBomManagerFactory.GetManagerForProjectPcb(IProject project, IDocument pcbDocument)
        {
            return GetManager(project, pcbDocument);
        }

        IBomManager IBomManagerFactory.GetManagerForDocument(IDocument document)
        {
            IBomManager depedency = GetOwnedManager(document);
            return depedency ?? GetManager(document);
        }

        IBomManager IBomManagerFactory.GetManagerForDocumentPcb(IDocument document, IDocument pcbDocument)
        {
            return GetOwnedManager(document) ?? GetManager(document, pcbDocument);
        }
        #endregion IBomManagerFactory

        #region IProxyBomManagerFactory
        IProxyBomManager IProxyBomManagerFactory.GetManagerForProject(IProject project)
        {
            return new ProxyBomManager(GetManager(project));
        }

        IProxyBomManager IProxyBomManagerFactory.GetManagerForProjectPcb(IProject project, IDocument pcbDocument)
        {
            return new ProxyBomManager(GetManager(project, pcbDocument));
        }

        IProxyBomManager IProxyBomManagerFactory.GetManagerForDocument(IDocument document)
        {
            IProxyBomManager dependency = GetOwnedProxyManager(document);
            return dependency ?? new ProxyBomManager(GetManager(document));
        }

        IProxyBomManager IProxyBomManagerFactory.GetManagerForDocumentPcb(IDocument document, IDocument pcbDocument)
        {
            return GetOwnedProxyManager(document) ?? new ProxyBomManager(GetManager(document, pcbDocument));
        }
        #endregion IProxyBomManagerFactory

        /// <summary>
        /// Yields null when the document is null, no server document is found, the server document
        /// is not an owner, or the owner returns null. In each of these cases the caller builds a
        /// new manager instead.
        /// </summary>
        private static IProxyBomManager GetOwnedProxyManager(IDocument document)
        {
            return (GetServerDocument(document) as IProxyBomManagerOwner)?.GetBomManager();
        }

        private static IBomManager GetOwnedManager(IDocument document)
        {
            return (GetServerDocument(document) as IBomManagerOwner)?.GetBomManager();
        }

        private static RT_ClientServerInterface.IServerDocument GetServerDocument(IDocument document)
        {
            if (document == null)
                return null;

            // Every document lookup loads a document that is not yet loaded, as a side effect,
            // before asking it for its server document.
            if (!document.DM_DocumentIsLoaded())
                document.DM_LoadDocument();

            RT_ClientServerInterface.IServerDocument sdoc = document.DM_ServerDocument();
            // Falls back to asking the global client for the document by its full path. With no
            // client the result is null.
            if (sdoc == null)
            {
                var client = DXP.GlobalVars.Client;
                if (client == null)
                    return null;

                sdoc = client.GetDocumentByPath(document.DM_FullPath());
            }
            return sdoc;
        }

        private static IBomManager GetManager(IProject project, IDocument pcbDocument = null)
        {
            return GetManager(new BomRepository(project, pcbDocument));
        }

        private static IBomManager GetManager(IDocument document, IDocument pcbDocument = null)
        {
            return GetManager(new BomRepository(document, pcbDocument));
        }

        private static IBomManager GetManager(IBomRepository repository)
        {
            return new BomManager(repository);
        }

        /// <summary>
        /// Lazy defers construction until Instance is first read and, in its default mode, creates
        /// the factory only once even across threads.
        /// </summary>
        private static readonly Lazy<IBomManagerFactory> FactoryInstance = new Lazy<IBomManagerFactory>(() => new BomManagerFactory());
    }
}
