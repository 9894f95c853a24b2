/*
 * Rewrites backslash-separated UniqueID paths after Parts or SheetSymbols received new UniqueIDs,
 * using per-schematic old-to-new mappings keyed by schematic file path. The public entry point
 * walks schematics parents-first and applies each mapping in turn, so later mappings act on paths
 * already rewritten by earlier ones. Part mappings can only replace a path's last element, while
 * SheetSymbol mappings replace an inner element, either bare or carrying a numeric repeat prefix.
 * A replacement is accepted only when the prefix before the changed element matches a real
 * hierarchy path of the mapping's schematic. Results, including "nothing to fix", are cached per
 * path, and the caller's fix callback is registered as a deferred compilation notification.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using NLog;

namespace Melnotro.Sch.Compilation.Compiler.PluginsUtils
{
    /// <summary>
    /// Derived classes supply the path extension and the Part and SheetSymbol matching rules; this
    /// base owns traversal order, caching and path rewriting. Its three caches are filled lazily
    /// and never cleared, so an instance reflects the project and structure as they were at first
    /// use.
    /// </summary>
    public abstract class ProjectExtensionsConsistencyStrategy
    {
        #region Private Members

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly ProjectStructure structure;
        /// <summary>
        /// Maps a schematic file path to the UniqueID regenerations recorded in that schematic; its
        /// lists are read but not modified here.
        /// </summary>
        private readonly IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMappingsMap;

        /// <summary>
        /// Cached parents-before-children schematic order, built on first use by
        /// GetSchematicsInTheHierarchicalDepthOrder.
        /// </summary>
        private IReadOnlyList<SchematicData> orderedSchematics;
        /// <summary>
        /// Cache from extended path to its result list; a stored null means the path was examined
        /// and needs no change.
        /// </summary>
        private Dictionary<string, IReadOnlyList<string>> processedUniqueIdPathsExtended;
        /// <summary>
        /// Read directly when matching Part designators, so it must already have been built by
        /// GetHierarchyBuilder before that read.
        /// </summary>
        private ProjectHierarchies hierarchies;

        /// <summary>
        /// Common signature of the Part and SheetSymbol checkers, letting one local routine apply
        /// either checker to the current path list.
        /// </summary>
        private delegate bool DoesUniqueIdOfObjectHaveToBeReplaced(
            string uniqueIdPath,
            UniqueIdMappingInfo uniqueIdMappingInfo,
            SchematicData schematic,
            bool containsPartUniqueId,
            System.Action<string, string, string, bool> fixAction,
            out string newUniqueIdPath,
            out bool isOldOneRedundant);

        #endregion

        #region Public and Protected Members

        protected readonly ProjectData Project;

        /// <summary>
        /// Appended to every cache key and passed to the fix callback, so each derived strategy
        /// keeps its own results per path.
        /// </summary>
        protected abstract string GetUniqueIdPathExtension();

        /// <summary>
        /// Checks if the given Part's UniqueID can be used directly without prioritization of the designator or the schematic file name.
        /// </summary>
        /// <param name="partUniqueId">UniqueId of the Part we are checking.</param>
        /// <returns>true, if the Part UniqueId can be used directly, false otherwise.</returns>
        protected abstract bool CanPartUniqueIdBeUsedDirectly(string partUniqueId);

        /// <summary>
        /// Checks if the designator of a Part declaration in the UniqueID path matches the hierarchy path from which the UniqueID path was derived by substituting of this Part designator.
        /// </summary>
        /// <param name="part">Part object which designator we match with the importer compiler hierarchy path for the path driving configuration.</param>
        /// <param name="hierarchyPath">Hierarchy path of the Part's schematic in project.</param>
        /// <param name="hierarchies">Indexed pre-compiler hierarchy built from the CompilerModel.</param>
        /// <param name="projectData">The project containing the schematic.</param>
        /// <returns>Returns true if the Part designator matches the hierarchy path designator; otherwise false.</returns>
        protected abstract bool MatchesCurrentPartDesignator(Part part, HierarchyPath hierarchyPath, ProjectHierarchies hierarchies, ProjectData projectData);

        /// <summary>
        /// Checks if the file name of a SheetSymbol's repeated schematic in the UniqueID path match the hierarchy path substituted from the SheetSymbols file name.
        /// </summary>
        /// <param name="sheetSymbol">SheetSymbol object which file name we match with the importer compiler hierarchy path.</param>
        /// <returns>Returns true if the SheetSymbol's file name in the UniqueID path matches the hierarchy path file name; otherwise false.</returns>
        protected abstract bool MatchesCurrentSchematicFileName(SheetSymbol sheetSymbol);

        /// <summary>
        /// Only stores references; no hierarchy or ordering work happens until the first path is
        /// checked.
        /// </summary>
        protected ProjectExtensionsConsistencyStrategy(ProjectData project, ProjectStructure structure, IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMappingsMap)
        {
            this.Project = project;
            this.structure = structure;
            this.uniqueIdMappingsMap = uniqueIdMappingsMap;
        }

        /// <summary>
        /// Returns true with every path that should exist after all applicable mappings are
        /// applied. Fix callbacks are only registered the first time a path is computed; a cache
        /// hit returns the stored list without registering them again.
        /// </summary>
        protected bool DoesUniqueIdPathHaveToBeReplaced(string uniqueIdPath, bool containsPartUniqueId, System.Action<string, string, string, bool> fixAction, out IEnumerable<string> fixedUniqueIdPaths)
        {
            fixedUniqueIdPaths = Enumerable.Empty<string>();

            // Null or empty paths are neither examined nor cached.
            if (string.IsNullOrEmpty(uniqueIdPath))
            {
                return false;
            }

            // For example path A\B with extension X gives the key A\B\X; the dictionary compares
            // keys ignoring case.
            var uniqueIdPathExtension = uniqueIdPath + "\\" + GetUniqueIdPathExtension();
            if (GetProcessedUniqueIdPathsExtended().TryGetValue(uniqueIdPathExtension, out var processedFixedUniqueIdPaths))
            {
                // A cached null records an earlier negative result, so the method reports false
                // without redoing the scan.
                if (processedFixedUniqueIdPaths != null)
                {
                    fixedUniqueIdPaths = processedFixedUniqueIdPaths;
                    return true;
                }

                return false;
            }

            // Stays null until some mapping first changes the path, which lets the cache record
            // "no fix" as null.
            List<string> fixedUniqueIdPathsTemp = null;

            // Parents come before children, so mappings from higher schematics rewrite outer path
            // elements before mappings from deeper schematics look at the result.
            foreach (var schematic in GetSchematicsInTheHierarchicalDepthOrder())
            {
                if (this.uniqueIdMappingsMap.TryGetValue(schematic.GetFilePath(), out var uniqueIdMappings))
                {
                    foreach (var schUniqueIdMappingInfo in uniqueIdMappings)
                    {
                        // Captures the current schematic and mapping, and shares
                        // fixedUniqueIdPathsTemp across all mappings of this call.
                        void ProcessUniqueIdMappingInfo(DoesUniqueIdOfObjectHaveToBeReplaced functionToUse)
                        {
                            // No fixed UniqueID path yet; try to fix the UniqueID path with the current Part / SheetSymbol mapping
                            if (fixedUniqueIdPathsTemp == null)
                            {
                                // On the first successful fix the list becomes the original path,
                                // kept only when it is still valid, followed by the new path.
                                if (functionToUse(uniqueIdPath, schUniqueIdMappingInfo, schematic, containsPartUniqueId, fixAction, out var newUniqueIdPath, out var isOldUniqueIdPathRedundant))
                                {
                                    fixedUniqueIdPathsTemp = new List<string>();

                                    if (!isOldUniqueIdPathRedundant)
                                    {
                                        fixedUniqueIdPathsTemp.Add(uniqueIdPath);
                                    }

                                    fixedUniqueIdPathsTemp.Add(newUniqueIdPath);
                                }
                            }
                            else
                            {
                                // Fixed UniqueID paths exist; try to further fix them with the current Part / SheetSymbol mapping.
                                for (var i = fixedUniqueIdPathsTemp.Count - 1; i >= 0; i--)
                                {
                                    // Walks backwards from the count taken before any addition, so
                                    // RemoveAt does not skip unvisited entries and paths added by
                                    // this mapping are not re-fixed by it.
                                    if (functionToUse(fixedUniqueIdPathsTemp[i], schUniqueIdMappingInfo, schematic, containsPartUniqueId, fixAction, out var newUniqueIdPath, out var isOldUniqueIdPathRedundant))
                                    {
                                        if (isOldUniqueIdPathRedundant)
                                        {
                                            fixedUniqueIdPathsTemp.RemoveAt(i);
                                        }

                                        // Both the old and the new path may stay in the list when
                                        // the old object still validly matches the original path.
                                        fixedUniqueIdPathsTemp.Add(newUniqueIdPath);
                                    }
                                }
                            }
                        }

                        // Mappings of any other object type are ignored.
                        switch (schUniqueIdMappingInfo.ObjectType)
                        {
                            case Rt_Schematic.TObjectId.Part:
                                ProcessUniqueIdMappingInfo(DoesUniqueIdOfPartHaveToBeReplaced);
                                break;

                            case Rt_Schematic.TObjectId.SheetSymbol:
                                ProcessUniqueIdMappingInfo(DoesUniqueIdOfSheetSymbolHaveToBeReplaced);
                                break;
                        }
                    }
                }
            }

            // The key was confirmed absent above, so Add cannot meet a duplicate; null is stored
            // too so a failed lookup is remembered.
            this.GetProcessedUniqueIdPathsExtended().Add(uniqueIdPathExtension, fixedUniqueIdPathsTemp);

            if (fixedUniqueIdPathsTemp != null)
            {
                fixedUniqueIdPaths = fixedUniqueIdPathsTemp;
                return true;
            }

            return false;
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Created on first access with case-insensitive keys, matching the case-insensitive
        /// UniqueID comparisons used throughout.
        /// </summary>
        private Dictionary<string, IReadOnlyList<string>> GetProcessedUniqueIdPathsExtended()
        {
            return this.processedUniqueIdPathsExtended ??= new Dictionary<string, IReadOnlyList<string>>(System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Breadth-first from the top schematic, where a child is queued only once all of its
        /// parents have been queued; schematics not on the main path are appended afterwards in the
        /// order the structure returns them.
        /// </summary>
        private IEnumerable<SchematicData> GetSchematicsInTheHierarchicalDepthOrder()
        {
            if (this.orderedSchematics == null)
            {
                var orderedSchematicsTemp = new List<SchematicData>();

                // When the top schematic is missing, the ordered list holds only the schematics
                // off the main path.
                var topSchematic = this.Project.GetSchematic(this.structure.TopSchematicId);
                if (topSchematic != null)
                {
                    var schematicsToProcess = new Queue<SchematicData>();

                    schematicsToProcess.Enqueue(topSchematic);
                    // Marks schematics as queued rather than visited, so each schematic is
                    // enqueued at most once even when several parents list it.
                    var processedSchematicsIds = new HashSet<Layer2Id> { topSchematic.Id };

                    while (schematicsToProcess.Count != 0)
                    {
                        var schematic = schematicsToProcess.Dequeue();
                        orderedSchematicsTemp.Add(schematic);

                        foreach (var childSchematicInfo in this.structure.GetSchematicChildSchematicsInfos(schematic.Id, true))
                        {
                            var childSchematic = this.Project.GetSchematic(childSchematicInfo.ChildSchematicId);
                            if (childSchematic != null && !processedSchematicsIds.Contains(childSchematic.Id))
                            {
                                var areAllParentsProcessed = true;

                                // A child with a parent not yet queued is skipped here; it is seen
                                // again when that remaining parent is dequeued and lists its
                                // children.
                                foreach (var parentSchematicInfo in this.structure.GetSchematicParentSchematicsInfos(childSchematic.Id, true))
                                {
                                    if (!processedSchematicsIds.Contains(parentSchematicInfo.ParentSchematicId))
                                    {
                                        areAllParentsProcessed = false;
                                        break;
                                    }
                                }

                                if (areAllParentsProcessed)
                                {
                                    schematicsToProcess.Enqueue(childSchematic);
                                    processedSchematicsIds.Add(childSchematic.Id);
                                }
                            }
                        }
                    }
                }

                foreach (var schematic in this.structure.GetNoMainPathSchematics(this.Project.Schematics))
                {
                    orderedSchematicsTemp.Add(schematic);
                }

                this.orderedSchematics = orderedSchematicsTemp;
            }

            return this.orderedSchematics;
        }

        /// <summary>
        /// Accepts a path only when it ends with the Part's old UniqueID and the part under the new
        /// UniqueID exists in this schematic and passes the designator check.
        /// </summary>
        private bool DoesUniqueIdOfPartHaveToBeReplaced(
            string uniqueIdPath,
            UniqueIdMappingInfo partMappingInfo,
            SchematicData schematic,
            bool containsPartUniqueId,
            System.Action<string, string, string, bool> fixAction,
            out string newUniqueIdPath,
            out bool isOldOneRedundant)
        {
            newUniqueIdPath = string.Empty;
            isOldOneRedundant = false;

            // Paths that do not end in a Part UniqueID cannot hold a Part replacement.
            if (!containsPartUniqueId)
            {
                return false;
            }

            var partOriginalUniqueId = partMappingInfo.OldUniqueId;
            var partRegeneratedUniqueId = partMappingInfo.NewUniqueId;

            // A cheap substring test that rejects most paths before splitting them.
            if (!uniqueIdPath.Contains(partOriginalUniqueId, System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var uniqueIdPathElements = uniqueIdPath.Split('\\');

            // We must change only UniqueID paths, where Part UniqueID is the last element.
            if (uniqueIdPathElements.Length == 1 || !uniqueIdPathElements.Last().Equals(partOriginalUniqueId, System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // For example A\B\P with old UniqueID P and new Q gives parent A\B and new path A\B\Q.
            var parentHierarchyPath = string.Join("\\", uniqueIdPathElements.Take(uniqueIdPathElements.Length - 1));

            // To make sure that the UniqueID path identifies Variation / Annotation we must check if it is also a valid general Melnotro UniqueID path.
            var partSchematicId = schematic.Id;
            // When only CanPartUniqueIdBeUsedDirectly succeeds, hierarchyPath is
            // HierarchyPath.Empty and the designator check receives that empty path.
            if (this.DoesSchematicExistInGivenUniqueIdPath(partSchematicId, parentHierarchyPath, out var hierarchyPath) || this.CanPartUniqueIdBeUsedDirectly(partOriginalUniqueId))
            {
                var partToChange = schematic.GetObject<Part>(new Layer2Id(partRegeneratedUniqueId));
                // Reading this.hierarchies is valid here because the hierarchy lookup on the left
                // of the check above always runs first and builds it.
                if (partToChange != null && this.MatchesCurrentPartDesignator(partToChange, hierarchyPath, this.hierarchies, this.Project))
                {
                    newUniqueIdPath = parentHierarchyPath + "\\" + partRegeneratedUniqueId;

                    // Decides whether the original path must also stay, by checking whether a Part
                    // still exists under the old UniqueID and still fits this path.
                    var existingPart = this.Project.GetCoreObject(new Layer2Id(partOriginalUniqueId)) as Part;
                    // Parsed as null, or (not in the path and not directly usable), or designator
                    // mismatch; the designator check uses the hierarchyPath written by this second
                    // lookup.
                    if (existingPart == null || (!this.DoesSchematicExistInGivenUniqueIdPath(existingPart.GetSchematicId(), parentHierarchyPath, out hierarchyPath) && !this.CanPartUniqueIdBeUsedDirectly(partOriginalUniqueId) || !this.MatchesCurrentPartDesignator(existingPart, hierarchyPath, this.hierarchies, this.Project)))
                    {
                        isOldOneRedundant = true;
                    }

                    if (fixAction != null)
                    {
                        // Out parameters cannot be captured by a lambda, so their values are
                        // copied into locals first.
                        var newUniqueIdPathToUse = newUniqueIdPath;
                        var uniqueIdPathExtension = this.GetUniqueIdPathExtension();
                        var isOldOneRedundantToUse = isOldOneRedundant;

                        // The fix runs later as a compilation notification tied to the current
                        // project version, not during this check.
                        Project.Owner.RegisterCompilationNotification(() => { fixAction(uniqueIdPath, newUniqueIdPathToUse, uniqueIdPathExtension, isOldOneRedundantToUse); }, Project.Version);

                        Logger.Info("Notification registered: Fix Variation/Annotation after Part's UniqueID regeneration (OldUniqueIDPath = {0}, NewUniqueIDPath = {1}, RemoveOriginal = {2})", uniqueIdPath, newUniqueIdPathToUse, isOldOneRedundantToUse);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks at inner elements from index one onward, replacing the first element that holds
        /// the old SheetSymbol UniqueID either bare or after a numeric repeat prefix, and returns
        /// on that first success.
        /// </summary>
        private bool DoesUniqueIdOfSheetSymbolHaveToBeReplaced(
            string uniqueIdPath,
            UniqueIdMappingInfo sheetSymbolMappingInfo,
            SchematicData schematic,
            bool containsPartUniqueId,
            System.Action<string, string, string, bool> fixAction,
            out string newUniqueIdPath,
            out bool isOldOneRedundant)
        {
            newUniqueIdPath = string.Empty;
            isOldOneRedundant = false;

            var sheetSymbolOriginalUniqueId = sheetSymbolMappingInfo.OldUniqueId;
            var sheetSymbolRegeneratedUniqueId = sheetSymbolMappingInfo.NewUniqueId;

            if (!uniqueIdPath.Contains(sheetSymbolOriginalUniqueId, System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Single-element paths have no parent prefix and are never changed.
            var uniqueIdPathElements = uniqueIdPath.Split('\\');

            // We have to search all the elements of the UniqueID path, not just the last one, because either SheetSymbol or Part can be the last element.
            if (uniqueIdPathElements.Length != 1)
            {
                // When the path ends with a Part UniqueID, the last element is excluded because it
                // cannot be a SheetSymbol.
                for (var i = 1; i < (containsPartUniqueId ? uniqueIdPathElements.Length - 1 : uniqueIdPathElements.Length); i++)
                {
                    var uniqueIdPathElement = uniqueIdPathElements[i];
                    // The repeat flag must equal the regenerated SheetSymbol's IsRepeat, so a bare
                    // match needs a non-repeat symbol and a prefixed match needs a repeat one.
                    bool TryToFixUniqueIdPath(bool isRepeatSheetSymbolCase, out string newUniqueIdPathTemp, out bool isOldOneRedundantTemp)
                    {
                        newUniqueIdPathTemp = string.Empty;
                        isOldOneRedundantTemp = false;

                        // For SheetSymbol which is not in repeat, the original SheetSymbol UniqueID must be the last element of the UniqueID path, otherwise, the UniqueIDs are too complex and cannot be fixed fully due to ambiguity.
                        bool isSheetSymbolAndNonRepeatTheLastElementOfTheUniqueIdPath = !containsPartUniqueId && i == uniqueIdPathElements.Length - 1;

                        var sheetSymbolToUpdateInMapping = schematic.GetObject<SheetSymbol>(new Layer2Id(sheetSymbolRegeneratedUniqueId));
                        if (sheetSymbolToUpdateInMapping != null && sheetSymbolToUpdateInMapping.IsRepeat() == isRepeatSheetSymbolCase)
                        {
                            // The schematic file name check only applies when this element is the
                            // path's last one and the path carries no Part UniqueID.
                            if (!isSheetSymbolAndNonRepeatTheLastElementOfTheUniqueIdPath || this.MatchesCurrentSchematicFileName(sheetSymbolToUpdateInMapping))
                            {
                                // Elements before index i form the parent path; because i starts
                                // at one it always holds at least one element.
                                var parentHierarchyPath = string.Join("\\", uniqueIdPathElements.Take(i));

                                // To make sure that the UniqueID path identifies Variation / Annotation we must check if it is also a valid general Melnotro UniqueID path.
                                var sheetSymbolSchematicId = schematic.Id;
                                if (this.DoesSchematicExistInGivenUniqueIdPath(sheetSymbolSchematicId, parentHierarchyPath, out _))
                                {
                                    // Mutating the split array is only done once acceptance is
                                    // certain, because the method returns straight after; for
                                    // example element 2S with old S and new T becomes 2T.
                                    uniqueIdPathElements[i] = isRepeatSheetSymbolCase ? uniqueIdPathElement.Substring(0, uniqueIdPathElement.Length - sheetSymbolOriginalUniqueId.Length) + sheetSymbolRegeneratedUniqueId : sheetSymbolRegeneratedUniqueId;
                                    newUniqueIdPathTemp = string.Join("\\", uniqueIdPathElements);

                                    var existingSheetSymbol = this.Project.GetCoreObject(new Layer2Id(sheetSymbolOriginalUniqueId)) as SheetSymbol;
                                    // Parsed as null, or repeat kind differs, or (last-element
                                    // file name mismatch or old symbol's schematic not in the
                                    // parent path).
                                    if (existingSheetSymbol == null || existingSheetSymbol.IsRepeat() != isRepeatSheetSymbolCase || (isSheetSymbolAndNonRepeatTheLastElementOfTheUniqueIdPath && !this.MatchesCurrentSchematicFileName(existingSheetSymbol) || !this.DoesSchematicExistInGivenUniqueIdPath(existingSheetSymbol.GetSchematicId(), parentHierarchyPath, out _)))
                                    {
                                        isOldOneRedundantTemp = true;
                                    }

                                    if (fixAction != null)
                                    {
                                        // Copies are needed because out parameters of the local
                                        // function cannot be used inside the lambda.
                                        var newUniqueIdPathToUse = newUniqueIdPathTemp;
                                        var uniqueIdPathExtension = this.GetUniqueIdPathExtension();
                                        var isOldOneRedundantToUse = isOldOneRedundantTemp;

                                        Project.Owner.RegisterCompilationNotification(() => { fixAction(uniqueIdPath, newUniqueIdPathToUse, uniqueIdPathExtension, isOldOneRedundantToUse); }, Project.Version);

                                        Logger.Info("Notification registered: Fix Variation/Annotation after SheetSymbol's UniqueID regeneration (OldUniqueIDPath = {0}, NewUniqueIDPath = {1}, RemoveOriginal = {2})", uniqueIdPath, newUniqueIdPathToUse, isOldOneRedundantToUse);
                                    }

                                    return true;
                                }
                            }
                        }

                        return false;
                    }

                    // In regular SheetSymbol case, uniqueIdPathElement equals the SheetSymbol UniqueID.
                    if (uniqueIdPathElement.Equals(sheetSymbolOriginalUniqueId, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // A bare match that fails the checks does not stop the loop; later
                        // elements are still tried.
                        if (TryToFixUniqueIdPath(false, out newUniqueIdPath, out isOldOneRedundant))
                        {
                            return true;
                        }
                    }
                    // In repeat SheetSymbol case, uniqueIdPathElement must end with the SheetSymbol UniqueID (and the rest must be a numeric prefix).
                    else if (uniqueIdPathElement.EndsWith(sheetSymbolOriginalUniqueId, System.StringComparison.OrdinalIgnoreCase) && int.TryParse(uniqueIdPathElement.Substring(0, uniqueIdPathElement.Length - sheetSymbolOriginalUniqueId.Length), out _))
                    {
                        // int.TryParse rejects an empty or non-numeric prefix, so an element
                        // merely ending with the UniqueID is not treated as a repeat.
                        if (TryToFixUniqueIdPath(true, out newUniqueIdPath, out isOldOneRedundant))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the path string against every hierarchy path of the schematic, ignoring case,
        /// and returns the first match.
        /// </summary>
        private bool DoesSchematicExistInGivenUniqueIdPath(Layer2Id schematicId, string uniqueIdPathToCheck, out HierarchyPath matchedHierarchyPath)
        {
            foreach (var hierarchyPath in this.GetHierarchyBuilder().GetAllHierarchy(schematicId))
            {
                if (hierarchyPath.GetUniqueIdsPathString().Equals(uniqueIdPathToCheck, System.StringComparison.OrdinalIgnoreCase))
                {
                    matchedHierarchyPath = hierarchyPath;
                    return true;
                }
            }

            // On no match the out value is HierarchyPath.Empty rather than null.
            matchedHierarchyPath = HierarchyPath.Empty;
            return false;
        }

        /// <summary>
        /// Builds the project hierarchies once on first call and keeps them in the field shared
        /// with the designator check.
        /// </summary>
        private ProjectHierarchies GetHierarchyBuilder()
        {
            return this.hierarchies ??= HierarchyBuilder.Build(this.Project, this.structure);
        }

        #endregion
    }
}
