/*
 * Static helpers over schematic documents: reference-zone labels for sheet coordinates, lookup of
 * project documents and vault names, per-object filter state, deselection and net tooltips. Filter
 * state round-trips through each object's general field. Saving writes 0 or 1 there and restoring
 * reads it back, so a save must come before the matching restore, with FilterAllObjects free to
 * enable everything in between. The object-wide helpers walk the document's spatial objects
 * through SchIterator.
 */
using Melnotro.Edp.Classes;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using DXP;
using RT_ClientServerInterface;
using Rt_EDMS;
using RT_LogicalDocument;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class DocumentUtils
    {
        /// <summary>
        /// Builds a label of column number followed by row letter for point (x, y) by counting zone
        /// steps across the sheet's bounding rectangle. Returns empty when the sheet is null or has
        /// no zones in either direction.
        /// </summary>
        public static string GetReferenceZone(ISCH_DocumentInterface sheet, int x, int y)
        {
            if (sheet == null)
            {
                return string.Empty;
            }

            ISchDocument schDocument = sheet.GetIData();
            TCoordRect ownerRect = schDocument.GetState_OwnBoundingRectangle();
            if (schDocument.GetState_SheetZonesX() <= 0 || schDocument.GetState_SheetZonesY() <= 0)
            {
                return string.Empty;
            }

            // Zone width is the sheet width split evenly by the zone count, using integer
            // division.
            int zoneSize = schDocument.GetState_SheetSizeX() / schDocument.GetState_SheetZonesX();
            int column = 0;
            // Zipzone style numbers columns from the right edge leftward, and each edge that still
            // lies right of x and inside the rectangle adds one.
            if (schDocument.GetState_ReferenceZoneStyle() == TSheetReferenceZoneStyle.eSheetReferenceZoneStyle_Zipzone)
            {
                for (int edgeX = ownerRect.Right; x < edgeX && edgeX >= ownerRect.Left; edgeX -= zoneSize)
                {
                    column++;
                }
            }
            else
            {
                // Other styles count from the left edge. With Left 0, Right 1000, width 1000 and 4
                // zones the step is 250, and x 600 passes edges 0, 250 and 500, giving column 3.
                for (int edgeX = ownerRect.Left; x >= edgeX && edgeX <= ownerRect.Right; edgeX += zoneSize)
                {
                    column++;
                }
            }

            zoneSize = schDocument.GetState_SheetSizeY() / schDocument.GetState_SheetZonesY();
            int row = 0;
            // Rows mirror columns: Zipzone counts up from the bottom edge, and other styles count
            // down from the top edge.
            if (schDocument.GetState_ReferenceZoneStyle() == TSheetReferenceZoneStyle.eSheetReferenceZoneStyle_Zipzone)
            {
                for (int edgeY = ownerRect.Bottom; y > edgeY && edgeY <= ownerRect.Top; edgeY += zoneSize)
                {
                    row++;
                }
            }
            else
            {
                for (int edgeY = ownerRect.Top; y <= edgeY && edgeY >= ownerRect.Bottom; edgeY -= zoneSize)
                {
                    row++;
                }
            }

            // Row 1 becomes 'A' because 1 + 64 is the code of 'A', so column 3 and row 2 give
            // "3B".
            return $"{column}{(char)(row + 64)}";
        }

        /// <summary>
        /// Searches only the workspace's focused project and returns the first physical document
        /// whose full path and physical room name both match, ignoring case. Returns null when
        /// there is no workspace, no focused project or no match.
        /// </summary>
        public static IDocument FindDMDocument(string documentPath, string physicalSheetName)
        {
            IWorkspace workspace = GlobalVars.DXPWorkSpace as IWorkspace;
            using ComWrapperExt<IProject> projectWrapper = new ComWrapperExt<IProject>(workspace?.DM_FocusedProject(), workspace, false);
            if (projectWrapper.Value != null)
            {
                int count = projectWrapper.Value.DM_PhysicalDocumentCount();
                for (int i = 0; i < count; i++)
                {
                    IDocument document = projectWrapper.Value.DM_PhysicalDocuments(i);
                    if (string.Equals(document.DM_FullPath(), documentPath, System.StringComparison.OrdinalIgnoreCase) && string.Equals(document.DM_PhysicalRoomName(), physicalSheetName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        return document;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Maps a vault GUID to the result of GetHRID on the installed vault. Returns empty for a
        /// null or empty GUID, when no vault manager is resolved, or when no vault is installed for
        /// that GUID.
        /// </summary>
        public static string GetVaultNameFromVaultGUID(string vaultGuid)
        {
            if (string.IsNullOrEmpty(vaultGuid))
            {
                return string.Empty;
            }

            IEDMS_VaultManager vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();
            using ComWrapperExt<IEDMS_Vault> vaultWrapper = new ComWrapperExt<IEDMS_Vault>(vaultManager?.GetInstalledVaultByGUID(vaultGuid), vaultManager, false);
            return vaultWrapper.Value?.GetHRID() ?? string.Empty;
        }

        /// <summary>
        /// Records each spatial child object's disabled state in its general field, 0 for disabled
        /// and 1 for enabled. This overwrites any value the field held.
        /// </summary>
        public static void SaveAllObjectsCurrentFilterStatus(SchDocument document)
        {
            foreach (IGraphicalObject graphicalObject in SchIterator.GetObjects<IGraphicalObject>(document.DataObject, TLookupDepth.eLookDepthChild, RtSchematicExt.SpatialObjectsSet))
            {
                graphicalObject.SetState_GeneralField(graphicalObject.GetState_Disabled() ? ((ushort)0) : ((ushort)1));
            }
        }

        /// <summary>
        /// Reverses the save step: 0 disables the object, 1 enables it, and any other value leaves
        /// its disabled state unchanged.
        /// </summary>
        public static void RestoreAllObjectsCurrentFilterStatus(SchDocument document)
        {
            foreach (IGraphicalObject graphicalObject in SchIterator.GetObjects<IGraphicalObject>(document.DataObject, TLookupDepth.eLookDepthChild, RtSchematicExt.SpatialObjectsSet))
            {
                ushort generalField = graphicalObject.GetState_GeneralField();
                if (generalField == 0)
                {
                    graphicalObject.SetState_Disabled(true);
                }
                else if (generalField == 1)
                {
                    graphicalObject.SetState_Disabled(false);
                }
            }
        }

        /// <summary>
        /// Clears the selection flag only on spatial objects at the current lookup depth, unlike
        /// the filter helpers, which walk children.
        /// </summary>
        public static void DeSelectAll(SchDocument document)
        {
            // Edits to the selected-objects container are bracketed by BeginUpdate and EndUpdate.
            // The finally block makes EndUpdate run even if deselecting throws.
            document.GetState_SelectedObjects().BeginUpdate();
            try
            {
                SchIterator schIterator;
                // A schematic document under the eLibraryScopeNoConf library scope is walked with
                // SchLibraryIterator, and all other cases use the plain SchIterator.
                if (document.GetState_ObjectId() == TObjectId.eSchDocument && SchDataPreferences.Instance.GetLibraryScope() == TLibraryScope.eLibraryScopeNoConf)
                {
                    schIterator = new SchLibraryIterator(document.DataObject, TLookupDepth.eLookDepthCurrent, SchDataConsts.SpatialObjectSet);
                }
                else
                {
                    schIterator = new SchIterator(document.DataObject, TLookupDepth.eLookDepthCurrent, SchDataConsts.SpatialObjectSet);
                }

                foreach (IGraphicalObject objectCurrent in schIterator.GetObjects<IGraphicalObject>())
                {
                    objectCurrent.SetState_Selection(false);
                }
            }
            finally
            {
                document.GetState_SelectedObjects().EndUpdate();
            }
        }

        /// <summary>
        /// Clears the disabled state of every spatial child object so that all of them count as
        /// unfiltered. The prior state is lost unless SaveAllObjectsCurrentFilterStatus stored it
        /// first.
        /// </summary>
        public static void FilterAllObjects(SchDocument document)
        {
            foreach (IGraphicalObject graphicalObject in SchIterator.GetObjects<IGraphicalObject>(document.DataObject, TLookupDepth.eLookDepthChild, RtSchematicExt.SpatialObjectsSet))
            {
                graphicalObject.SetState_Disabled(false);
            }
        }

        /// <summary>
        /// Resolves the net under a graphical object and returns its tooltip. Returns empty when
        /// the object's document belongs to no project, the project has no document for the file
        /// name, or no net is found.
        /// </summary>
        public static string GetNetTooltipText(IGraphicalObject graphicalObject)
        {
            IProject projectByDocumentPath = EdpExtenstions.GetProjectByDocumentPath(graphicalObject.GetOwnerDocumentFullPath());
            if (projectByDocumentPath == null)
            {
                return string.Empty;
            }

            IServerDocument serverDocument = graphicalObject.GetOwnerDocumentExt().ServerDocumentBasic();
            IDocument document = projectByDocumentPath.DM_GetDocumentFromPath(serverDocument.GetFileName());
            if (document == null)
            {
                return string.Empty;
            }

            Highlighter.Highlighter highlighter = new Highlighter.Highlighter(serverDocument);
            // Continuous net items go through the harness-net lookup, and all other objects take
            // the first net found on the document.
            INet net = ((graphicalObject.GetState_ObjectId() == TObjectId.eSchContinuousNetItem) ? highlighter.HarnessNetOnDocumentForGraphicalObject(graphicalObject, document) : highlighter.FirstNetOnDocumentForGraphicalObject(graphicalObject, document));
            if (net == null)
            {
                return string.Empty;
            }

            // Only a logical document passes its active physical document to the tooltip; other
            // server documents pass an empty string.
            return net.DM_TooltipText((serverDocument is ILogicalDocument logicalDocument) ? logicalDocument.GetActivePhysicalDocument() : string.Empty);
        }
    }
}
