/*
 * Declares two parallel factory contracts with the same four lookups, by project or by document,
 * each optionally paired with a PCB document. One contract returns managers for in-process
 * callers. The other returns proxy managers through a COM-visible IUnknown interface, so code
 * outside the assembly can call it.
 */
using Melnotro.BOM.Proxy;
using RT_Workspace;
using System;
using System.Runtime.InteropServices;

namespace Melnotro.BOM
{
    public interface IBomManagerFactory
    {
        IBomManager GetManagerForProject(IProject project);

        IBomManager GetManagerForProjectPcb(IProject project, IDocument pcbDocument);

        IBomManager GetManagerForDocument(IDocument document);
        
        IBomManager GetManagerForDocumentPcb(IDocument document, IDocument pcbDocument);
    }

    [ComVisible(true)]
    [Guid("F34B66A3-D736-43E9-887A-AE5829365305")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProxyBomManagerFactory
    {
        IProxyBomManager GetManagerForProject(IProject project);

        IProxyBomManager GetManagerForProjectPcb(IProject project, IDocument pcbDocument);

        IProxyBomManager GetManagerForDocument(IDocument document);

        IProxyBomManager GetManagerForDocumentPcb(IDocument document, IDocument pcbDocument);
    }
}
