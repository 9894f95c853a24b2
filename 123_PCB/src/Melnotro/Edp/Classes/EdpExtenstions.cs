using Melnotro.Dxp.Classes.Utils;
using Rt_Schematic;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Melnotro.Edp.Classes
{
    public static class EdpExtenstions
    {
        /// <summary>
        /// Get the project object from the schematic document state
        /// </summary>
        /// <param name="schDocument"></param>
        /// <returns></returns>
        public static IProject GetProject(this ISch_Document schDocument)
        {
            // Throws if the document is null; returns null when the workspace does not know the
            // document path.
            return Melnotro.Edp.Classes.EdpExtenstions.GetProjectByDocumentPath(schDocument.GetState_DocumentName());
        }
        
        /// <summary>
        /// The iterator is lazy, so the count is read at the first enumeration, not when this
        /// method is called.
        /// </summary>
        public static IEnumerable<IParameter> GetParameters(this IProject project)
        {
            var paramCount = project.DM_ParameterCount();
            for (int i = 0; i < paramCount; i++)
            {
                yield return project.DM_Parameters(i);
            }
        }
        
        public static IEnumerable<IParameter> GetManagedParameters(this IProject project)
        {
            var paramCount = project.DM_ManagedParameterCount();
            for (int i = 0; i < paramCount; i++)
            {
                yield return project.DM_ManagedParameters(i);
            }
        }

        /// <summary>
        /// Get a project object from its full path
        /// </summary>
        /// <param name="fullPath">The path of the project</param>
        /// <returns></returns>
        public static IProject GetProjectFromPath(string fullPath)
        {
            return EDP.GlobalVars.EDPWorkspace.DM_GetProjectFromPath(fullPath);
        }

        /// <summary>
        /// Get a project object by a document in this project
        /// </summary>
        /// <param name="fullPath">The path of a document in the project</param>
        /// <returns></returns>
        public static IProject GetProjectByDocumentPath(string fullPath)
        {
            // Returns null when the path is not a document in the workspace.
            IDocument document = EDP.GlobalVars.EDPWorkspace.DM_GetDocumentFromPath(fullPath);
            return document == null ? null : document.DM_Project();
        }
        
        /// <summary>
        /// Gets all the logical documents in the project
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        // ReSharper disable once IteratorMethodResultIsIgnored
        public static IEnumerable<IDocument> GetLogicalDocuments(this IProject project, params string[] documentKinds)
        {
            // With no kinds given, every logical document is returned; otherwise the document kind
            // must match one of them, ignoring case.
            var logicalDocumentCount = project.DM_LogicalDocumentCount();
            for (var i = 0; i < logicalDocumentCount; i++)
            {
                var document = project.DM_LogicalDocuments(i);
                if (documentKinds.Length == 0 || documentKinds.Contains(document.DM_DocumentKind(), StringComparer.OrdinalIgnoreCase))
                {
                    yield return document;
                }
            }
        }
    }
}
