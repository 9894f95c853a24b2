/*
 * Resolves schematic objects to data-model objects of a net by comparing schematic handles. The
 * handle matcher only works when the server document is a logical document. It accepts an object
 * whose handle matches exactly, that is not inferred when checkIsInferredObject is set, and whose
 * owning document's physical room name matches the active physical document ignoring case. Either
 * name being empty also counts as a match. Sheet symbols and harness connectors are resolved
 * through their direct child entries, and the first entry that resolves is returned.
 */
using System;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using RT_ClientServerInterface;
using RT_LogicalDocument;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.Highlighter
{
    public partial class SchObjectsResolver
    {
        private readonly IServerDocument serverDocument;

        public SchObjectsResolver(IServerDocument serverDocument)
        {
            this.serverDocument = serverDocument;
        }

        /// <summary>
        /// Returns the first of the count objects that passes all three checks. Returns null when
        /// the server document is not a logical document or nothing matches.
        /// </summary>
        private IDMObject ResolveSchObject(string handle, int count, Func<int, IDMObject> getNetObject, bool checkIsInferredObject = false)
        {
            if (serverDocument is ILogicalDocument logicalDocument)
            {
                for (var index = 0; index < count; ++index)
                {
                    var netObject = getNetObject(index);
                    var netObjectDocument = netObject.DM_OwnerDocument().DM_PhysicalRoomName();
                    var activeDocument = logicalDocument.GetActivePhysicalDocument();
                    // Unlike the case-insensitive document comparison, the handle comparison is
                    // ordinal and case-sensitive.
                    if ((string.Equals(netObject.DM_SchHandle(), handle)) && 
                        (!checkIsInferredObject || !netObject.DM_IsInferredObject()) && 
                        (string.IsNullOrEmpty(activeDocument) || string.IsNullOrEmpty(netObjectDocument) || string.Equals(activeDocument, netObjectDocument, StringComparison.OrdinalIgnoreCase)))
                        return netObject;
                }
            }
            return null;
        }

        private IDMObject ResolveSchObject(ISchSheetSymbol sheetSymbol, INet net)
        {
            var iterator = new SchIterator(sheetSymbol.GetSchDataContainer(),
                TLookupDepth.eLookupDepth_Children, TObjectId.eSheetEntry);
            // Each sheet entry is passed as IBasicEntry to the matching ResolveSchObject overload,
            // and the search stops at the first non-null result.
            foreach (ISchSheetEntry sheetEntry in iterator.GetObjects<ISchSheetEntry>())
            {
                var res = ResolveSchObject((IBasicEntry)sheetEntry, net);
                if (res != null)
                    return res;
            }
            return null;
        }

        private IDMObject ResolveSchObject(ISchHarnessConnector harnessConnector, INet net)
        {
            var iterator = new SchIterator(harnessConnector.GetSchDataContainer(),
                TLookupDepth.eLookupDepth_Children, TObjectId.eHarnessEntry);
            // Harness entries are handled the same way as sheet entries above: direct children
            // only, first non-null result wins.
            foreach (ISchHarnessEntry harnessEntry in iterator.GetObjects<ISchHarnessEntry>())
            {
                var res = ResolveSchObject((IBasicEntry)harnessEntry, net);
                if (res != null)
                    return res;
            }
            return null;
        }
    }
}
