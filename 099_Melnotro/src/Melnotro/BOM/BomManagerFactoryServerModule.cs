/*
 * Exposes the proxy BOM manager factory as a host server module registered under the name
 * BomManagerFactory, so other code can reach it through the server module machinery. Each
 * interface call forwards unchanged to the shared BomManagerFactory singleton, so results match
 * calling that singleton's proxy interface directly.
 */
using System.Runtime.InteropServices;
using RT_Workspace;
using Melnotro.BOM;
using Melnotro.BOM.Proxy;
using Melnotro.BOM.Repository;
using RT_ClientServerInterface;

namespace Melnotro.BOM
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    internal sealed class BomManagerFactoryServerModule : DXP.ServerModule, IProxyBomManagerFactory
    {
        public const string ServerName = "BomManagerFactory";

        public BomManagerFactoryServerModule() : base(ServerName) { }

        /// <summary>
        /// Returns null for every kind and file name, so this module creates no server documents of
        /// its own.
        /// </summary>
        protected override RT_ClientServerInterface.IServerDocument NewDocumentInstance(string argKind, string argFileName)
        {
            return null;
        }

        IProxyBomManager IProxyBomManagerFactory.GetManagerForDocument(IDocument document)
        {
            return bomManagerFactory.GetManagerForDocument(document);
        }

        IProxyBomManager IProxyBomManagerFactory.GetManagerForDocumentPcb(IDocument document, IDocument pcbDocument)
        {
            return bomManagerFactory.GetManagerForDocumentPcb(document, pcbDocument);
        }

        IProxyBomManager IProxyBomManagerFactory.GetManagerForProject(IProject project)
        {
            return bomManagerFactory.GetManagerForProject(project);
        }

        IProxyBomManager IProxyBomManagerFactory.GetManagerForProjectPcb(IProject project, IDocument pcbDocument)
        {
            return bomManagerFactory.GetManagerForProjectPcb(project, pcbDocument);
        }

        /// <summary>
        /// The singleton implements IProxyBomManagerFactory, so this cast gives a usable reference,
        /// and every instance of the module shares it.
        /// </summary>
        private readonly IProxyBomManagerFactory bomManagerFactory = BomManagerFactory.Instance as IProxyBomManagerFactory;
    }
}
