using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Designer.SystemDesign.External.Dxp;

namespace Melnotro.Designer.SystemDesign.External.Edp
{
    /// <summary>Helper class that simplifies working with EDP documents, projects and workspace objects.</summary>
    internal static class EdpObjectHelper
    {
        /// <summary>Instead of unidentified part in ECO document we will use Component with name {existing part or "" or 0} + this marker in path similar to system parts.</summary>
        internal const string UnidentifiedPartMarker = @"\$$$";

        /// <summary>Returns all documents with one of the <paramref name="documentKinds"/></summary>
        /// <param name="project">The EDP project.</param>
        /// <param name="documentKinds">Array of document kind.</param>
        /// <returns>Enumerable collection of <see cref="IDocument" />.</returns>
        internal static IEnumerable<IDocument> LogicalDocuments(
            this IProject project, params string[] documentKinds)
        {
            // Yields documents lazily in logical order; a null or empty kinds array returns every
            // document, and kind names are compared ignoring case.
            var logicalDocumentCount = project.DM_LogicalDocumentCount();
            for (var i = 0; i < logicalDocumentCount; i++)
            {
                var logicalDocument = project.DM_LogicalDocuments(i);
                if (documentKinds.IsNullOrEmpty() || documentKinds.Contains(logicalDocument.DM_DocumentKind(), StringComparer.OrdinalIgnoreCase))
                {
                    yield return logicalDocument;
                }
            }
        }

        /// <summary>Returns a collection of PCB documents in a project.</summary>
        /// <param name="edpProject">The EDP project.</param>
        /// <returns>Enumerable collection of <see cref="IDocument"/>.</returns>
        internal static IEnumerable<IDocument> GetBoards(this IProject edpProject)
        {
            return edpProject.LogicalDocuments("PCB");
        }

        /// <summary>
        /// When basePath has no directory part, paths are made relative to the project file
        /// instead. needToAdd, if given, filters by full path.
        /// </summary>
        internal static IEnumerable<string> GetRelativeDocumentPaths(this IProject project,
            string basePath, string[] documentKinds, Func<string, bool> needToAdd = null)
        {
            var paths = new List<string>();
            if (string.IsNullOrEmpty(Path.GetDirectoryName(basePath)))
            {
                basePath = project.DM_ProjectFullPath();
            }
            foreach (var document in LogicalDocuments(project, documentKinds))
            {
                var path = document.DM_FullPath();
                if (needToAdd == null || needToAdd(path))
                {
                    var relative = PathHelper.GetRelativePath(basePath, path);
                    paths.Add(PathHelper.GetPath(relative));
                }
            }
            return paths;
        }

        /// <summary>Gets project document kind.</summary>
        /// <param name="edpProject">The EDP project.</param>
        /// <returns>Document kind string representation.</returns>
        internal static string GetDocumentKind(this IProject edpProject)
        {
            var documentFileName = edpProject.DM_ProjectFileName();
            return DxpHelper.Client.GetDocumentKindFromDocumentFileName(documentFileName, false);
        }

        /// <summary>Enumerates physical documents of the document.</summary>
        /// <param name="document">The document.</param>
        /// <returns>Enumerable collection of <see cref="IDocument"/>.</returns>
        internal static IEnumerable<IDocument> PhysicalDocuments(this IDocument document)
        {
            var physicalDocCount = document.DM_PhysicalDocumentCount();
            for (var i = 0; i < physicalDocCount; i++)
            {
                yield return document.DM_PhysicalDocument(i);
            }
        }

        /// <summary>Enumerates parameters of the EDP object.</summary>
        /// <param name="obj">The EDP object.</param>
        /// <returns>Enumerable collection of <see cref="IParameter"/>.</returns>
        internal static IEnumerable<IParameter> Parameters(this IDMObject obj)
        {
            var parameterCount = obj.DM_ParameterCount();
            for (var i = 0; i < parameterCount; i++)
            {
                yield return obj.DM_Parameters(i);
            }
        }

        /// <summary>Gets the EDP parameter by name.</summary>
        /// <param name="obj">The EDP object.</param>
        /// <param name="parameterName">The parameter of the EDP object.</param>
        /// <returns>The <see cref="IParameter"/> with the specified parameter name, or null if there is none.</returns>
        internal static IParameter FindParameterByName(this IDMObject obj, string parameterName)
        {
            // The name comparison uses SameText, and when names repeat the first match wins.
            return obj.Parameters().Where(p => parameterName.SameText(p.DM_Name())).FirstOrDefault();
        }

        /// <summary>Gets the EDP parameter by name.</summary>
        /// <param name="obj">The EDP object.</param>
        /// <param name="parameterName">The parameter of the EDP object.</param>
        /// <returns>The <see cref="IParameter"/> with the specified parameter name.</returns>
        /// <exception cref="Exception">Thrown when there's no parameter with the specified name in the object.</exception>
        internal static IParameter GetParameterByName(this IDMObject obj, string parameterName)
        {
            var parameter = FindParameterByName(obj, parameterName);
            if (parameter == null)
            {
                throw new Exception("Parameter not found: " + parameterName);
            }
            return parameter;
        }

        /// <summary>Gets the EDP parameter by name and value.</summary>
        /// <param name="obj">The EDP object to process.</param>
        /// <param name="parameterName">The parameter name.</param>
        /// <param name="parameterValue">The parameter value.</param>
        internal static IParameter FindParameterByNameAndValue(this IDMObject obj, string parameterName, string parameterValue)
        {
            var parameter = FindParameterByName(obj, parameterName);
            // Returns null both when the parameter is missing and when its value does not match.
            return (parameter != null && parameterValue.SameText(parameter.DM_Value())) ? parameter : null;
        }

        /// <summary>Enumerates components in the SCH document.</summary>
        /// <param name="document">The document.</param>
        /// <returns>Enumerable collection of <see cref="IComponent" />.</returns>
        internal static IEnumerable<IComponent> Components(this IDocument document)
        {
            var componentCount = document.DM_ComponentCount();
            for (int i = 0; i < componentCount; i++)
            {
                yield return document.DM_Components(i);
            }
        }

        /// <summary>Gets the system project path.</summary>
        /// <param name="component">The component.</param>
        /// <returns>System path of the project.</returns>
        internal static string GetProjectPath(this IComponent component)
        {
            return component.DM_OwnerDocument().DM_Project().DM_ProjectFullPath();
        }

        /// <summary>Enumerates the component pins.</summary>
        /// <param name="component">The component.</param>
        /// <returns>Enumerable collection of <see cref="INetItem" />.</returns>
        internal static IEnumerable<INetItem> Pins(this IComponent component)
        {
            var pinCount = component.DM_PinCount();
            for (int i = 0; i < pinCount; i++)
            {
                yield return component.DM_Pins(i);
            }
        }

        /// <summary>Gets schematic designated of component part.</summary>
        /// <param name="component">The system project component.</param>
        /// <returns>Designator string.</returns>
        internal static string GetDesignator(this IComponent component)
        {
            return component.DM_PhysicalDesignator();
        }

        /// <summary>
        /// Strips the marker suffix in place and reports whether it was there; a null path returns
        /// false and stays unchanged. The suffix comparison is culture-sensitive.
        /// </summary>
        internal static bool RemoveUnidentifiedPartMarker(ref string path)
        {
            if (path != null && path.EndsWith(UnidentifiedPartMarker))
            {
                path = path.Substring(0, path.Length - UnidentifiedPartMarker.Length);
                return true;
            }
            return false;
        }

        /// <summary>
        /// entryIdFull is the unique ID with the marker removed when it was present, otherwise the
        /// raw ID.
        /// </summary>
        internal static bool IsSystemEntryComponent(this IComponent edpComponent, out string entryIdFull)
        {
            entryIdFull = edpComponent.DM_UniqueId();
            return RemoveUnidentifiedPartMarker(ref entryIdFull);
        }

        /// <summary>Enumerates sheet symbols in the SCH document.</summary>
        /// <param name="document">The document.</param>
        /// <returns>Enumerable collection of <see cref="ISheetSymbol" />.</returns>
        internal static IEnumerable<ISheetSymbol> SheetSymbols(this IDocument document)
        {
            var sheetSymbolCount = document.DM_SheetSymbolCount();
            for (int i = 0; i < sheetSymbolCount; i++)
            {
                yield return document.DM_SheetSymbols(i);
            }
        }

        /// <summary>Checks if the pin is a pin.</summary>
        /// <param name="edpObject">The EDP object.</param>
        /// <returns>True if object is a pin.</returns>
        internal static bool IsPin(this IDMObject edpObject)
        {
            var objectKind = edpObject.DM_ObjectKindString();
            return "Pin".SameText(objectKind);
        }

        /// <summary>Gets the net name for schematic pin or cross-sheet connector.</summary>
        /// <param name="edpPin">The EDP object.</param>
        /// <returns>Net name</returns>
        internal static string GetNetName(this INetItem edpPin)
        {
            // System documents store the net name in the ExternalNetName parameter, not in the
            // connectivity.
            if (edpPin.DM_OwnerDocument().DM_DocumentKind() == "SdDoc")
            {
                return edpPin.FindParameterByName("ExternalNetName")?.DM_Value();
            }

            var edpNet = edpPin.DM_OwnerNetPhysical();
            // A pin with no physical net, or alone on its net, gets a null name instead of a
            // generated net name.
            if (edpNet == null || edpNet.DM_PinCount() <= 1)
            {
                return null;
            }
            return edpPin.DM_FlattenedNetName();
        }

        internal static bool IsConnector(this IComponent edpComponent)
        {
            return edpComponent.FindParameterByNameAndValue("System", "Connector") != null;
        }

        internal static bool IsFunctionalBlock(this IComponent edpComponent)
        {
            return edpComponent.FindParameterByNameAndValue("System", "Block") != null;
        }

        internal static bool IsFunctionalBlock(this ISheetSymbol edpSheetSymbol)
        {
            return edpSheetSymbol.FindParameterByNameAndValue("System", "Block") != null;
        }

        /// <summary>
        /// Any other object kind is not a block.
        /// </summary>
        internal static bool IsFunctionalBlock(this IDMObject edpObject)
        {
            if (edpObject is IComponent)
            {
                return ((IComponent)edpObject).IsFunctionalBlock();
            }
            return edpObject is ISheetSymbol && ((ISheetSymbol)edpObject).IsFunctionalBlock();
        }

        /// <summary>Returns either a LogicalObject or null if one is not found.</summary>
        /// <param name="document"></param>
        /// <param name="edpObject">The EDP object.</param>
        /// <returns>BaseLogicalObject or null.</returns>
        internal static BaseLogicalObject TryToGetLogicalObjectByEdpObject(this LogicalDocument document, IDMObject edpObject)
        {
            var tempId = edpObject.FindParameterByName("Id");

            if (tempId == null) return null;

            // int.Parse throws on a non-numeric Id value.
            var id = int.Parse(tempId.DM_Value());

            return document.GetItemById(id);
        }
    }
}
