/*
 * Bridges server documents and paths to the workspace's document, project and component objects.
 * It also turns the index-and-count APIs of projects, documents, components and parts into lazy
 * sequences. Workspace is the DXP workspace cast to IWorkspace, and the lookups return null when
 * either the document path or the workspace is missing.
 */
using System.Collections.Generic;
using System.Linq;
using FPGA.PinMapper.Infrastructure;
using RT_ClientServerInterface;
using RT_Workspace;

namespace FPGA.PinMapper.Helpers
{
    internal static class EdpHelper
    {
        /// <summary>
        /// A direct cast: a workspace that isn't an IWorkspace throws InvalidCastException, while a
        /// null workspace stays null.
        /// </summary>
        internal static IWorkspace Workspace => (IWorkspace)DxpHelper.Workspace;

        internal static IDocument GetDocument(IServerDocument serverDocument)
        {
            var documentPath = serverDocument?.GetFileName();
            return string.IsNullOrEmpty(documentPath) ? null : Workspace?.DM_GetDocumentFromPath(documentPath);
        }

        internal static IProject GetProject(IServerDocument serverDocument)
        {
            return GetDocument(serverDocument)?.DM_Project();
        }

        internal static IProject GetProjectFromPath(string projectPath, bool showErrorIfNotFound = false)
        {
            // A project the workspace already knows is reused; the file is opened only when that
            // lookup gives null, and an error box appears only if the caller asked for it.
            var project = Workspace?.DM_GetProjectFromPath(projectPath) ?? Workspace?.DM_OpenProject(projectPath, false);
            if (project == null && showErrorIfNotFound)
                Messages.FailedToGetProjectError(projectPath);
            return project;
        }

        /// <summary>
        /// Each of these iterators does nothing until enumerated; it then reads the count once and
        /// fetches items by index from 0 up to that count.
        /// </summary>
        internal static IEnumerable<IDocument> LogicalDocuments(this IProject project, params string[] documentKinds)
        {
            var logicalDocumentCount = project.DM_LogicalDocumentCount();
            for (var i = 0; i < logicalDocumentCount; i++)
            {
                var document = project.DM_LogicalDocuments(i);
                var documentKind = document.DM_DocumentKind();
                // Kinds match case-insensitively, and passing no kinds returns every logical
                // document.
                if (documentKinds.IsNullOrEmpty() || documentKinds.Contains(documentKind, System.StringComparer.OrdinalIgnoreCase))
                    yield return document;
            }
        }

        internal static IEnumerable<IComponent> Components(this IDocument document)
        {
            var componentCount = document.DM_ComponentCount();
            for (var i = 0; i < componentCount; i++)
            {
                yield return document.DM_Components(i);
            }
        }

        internal static IEnumerable<IPart> GetParts(this IComponent component)
        {
            var partCount= component.DM_SubPartCount();
            for (var i = 0; i < partCount; i++)
            {
                yield return component.DM_SubParts(i);
            }
        }

        internal static IEnumerable<INetItem> GetPins(this IComponent component)
        {
            var pinCount = component.DM_PinCount();
            for (var i = 0; i < pinCount; i++)
            {
                yield return component.DM_Pins(i);
            }
        }

        internal static IEnumerable<IComponentImplementation> GetImplementations(this IPart part)
        {
            var count = part.DM_ImplementationCount();
            for (var i = 0; i < count; i++)
            {
                yield return part.DM_Implementations(i);
            }
        }
    }
}
