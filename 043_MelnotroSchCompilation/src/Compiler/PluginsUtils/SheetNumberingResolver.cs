using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.ProjectUtils;

namespace Melnotro.Sch.Compilation.Compiler.PluginsUtils
{
    /// <summary>
    /// Numbers sheets depth-first from the top schematic in project document order, then the
    /// standalone schematics; each schematic is numbered at most once.
    /// </summary>
    public class SheetNumberingResolver : ISheetNumberingResolver
    {
        #region Private Members

        private readonly ProjectDocumentsOrder projectDocumentsOrder;
        private readonly IReadOnlyDictionary<Layer2Id, string> schematicIdToFilePath;
        private readonly IReadOnlyDictionary<Layer2Id, SchematicEntry> schematicEntries;
        private readonly Layer2Id topSchematicId;
        private readonly IReadOnlyList<Layer2Id> noMainPathSchematicsIds;
        private readonly System.Func<Layer2Id, bool> isSchematicCapableToSheetNumberingAction;

        private readonly Dictionary<Layer2Id, int> sheetNumbers = new Dictionary<Layer2Id, int>();

        private SheetNumberingResolver(
            ProjectDocumentsOrder projectDocumentsOrder,
            IReadOnlyDictionary<Layer2Id, string> schematicIdToFilePath,
            IReadOnlyDictionary<Layer2Id, SchematicEntry> schematicEntries,
            Layer2Id topSchematicId,
            IReadOnlyList<Layer2Id> noMainPathSchematicsIds,
            System.Func<Layer2Id, bool> isSchematicCapableToSheetNumberingAction)
        {
            this.projectDocumentsOrder = projectDocumentsOrder;
            this.schematicIdToFilePath = schematicIdToFilePath;
            this.schematicEntries = schematicEntries;
            this.topSchematicId = topSchematicId;
            this.noMainPathSchematicsIds = noMainPathSchematicsIds;
            this.isSchematicCapableToSheetNumberingAction = isSchematicCapableToSheetNumberingAction;
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Collects sheet numbers, which will be used for sheet numbering during the post compilation phase via <see cref="SheetNumberingUpdater"/>.
        /// The sheet numbering is computed in the depth-first ordering and starts from 1 for the first document.
        /// Sheet numbering starts from the top schematic, then it goes down to child schematics. Child schematics ordering is derived from project documents order.
        /// From the top schematic, numbering also handles all the standalone schematics at the end.
        /// If child schematic has been visited previously, we don't go down again but we continue the ordering from the next schematic in the parent schematic or project documents order.
        /// </summary>
        /// <param name="projectDocumentsOrder">Object containing the structure of the top project and affected by unresolved free document handling.</param>
        /// <param name="schematicIdToFilePath">Mapping between schematics Id and file path inside the project.</param>
        /// <param name="schematicEntries">Schematic entries extended with additional information. Schematic entries don't contain InSourceOfError schematics.</param>
        /// <param name="topSchematicId">Id of top-level project schematic.</param>
        /// <param name="noMainPathSchematicsIds">Ids of schematics not reachable from the CompilerModel root.</param>
        /// <param name="isSchematicCapableToSheetNumberingAction">Schematics that are not capable to sheet numbering will be ignored, and the numbering will continue from previous schematic number.</param>
        /// <scope>Methods from Melnotro.Sch.Base, Melnotro.Sch.Core</scope>
        public static SheetNumberingResolver CollectSheetNumbers(
            ProjectDocumentsOrder projectDocumentsOrder,
            IReadOnlyDictionary<Layer2Id, string> schematicIdToFilePath,
            IReadOnlyDictionary<Layer2Id, SchematicEntry> schematicEntries,
            Layer2Id topSchematicId,
            IReadOnlyList<Layer2Id> noMainPathSchematicsIds,
            System.Func<Layer2Id, bool> isSchematicCapableToSheetNumberingAction)
        {
            var sheetNumberingResolver = new SheetNumberingResolver(projectDocumentsOrder, schematicIdToFilePath, schematicEntries, topSchematicId, noMainPathSchematicsIds, isSchematicCapableToSheetNumberingAction);
            sheetNumberingResolver.CollectSheetNumbers();
            return sheetNumberingResolver;
        }

        /// <summary>
        /// Gets sheet numbers which can be used then for Post Compilation's sheet numbering using <see cref="SheetNumberingUpdater"/>.s
        /// </summary>
        /// <returns>Dictionary of schematicId to sheet number mappings.</returns>
        /// <scope>Methods from Melnotro.Sch.Base, Melnotro.Sch.Core</scope>
        public Dictionary<Layer2Id, int> GetSheetNumbering()
        {
            return this.sheetNumbers;
        }

        /// <summary>
        /// Gets the total sheets number in the project.
        /// </summary>
        /// <returns>Total sheets number used for document numbering.</returns>
        /// <scope>Methods from Melnotro.Sch.Base, Melnotro.Sch.Core</scope>
        public int GetTotalSheetsNumber()
        {
            // The total counts every mapped schematic, including ones skipped in numbering, so it
            // can exceed the highest assigned number.
            return this.schematicIdToFilePath.Count;
        }

        private void CollectSheetNumbers()
        {
            var nextSheetDocumentNumber = 1;
            var sheetTotal = this.schematicIdToFilePath.Count;
            var updatedSchematicsIds = new HashSet<Layer2Id>();

            // Roots are sorted by document position, so the top schematic need not be numbered
            // first; only the top is descended into.
            foreach (var schWithPosition in this.GetSchematicsWithPositions(new[] { this.topSchematicId }.Concat(this.noMainPathSchematicsIds), updatedSchematicsIds).OrderBy(schWithPosition => schWithPosition.Item2))
            {
                this.AddSheetNumber(schWithPosition, ref nextSheetDocumentNumber, sheetTotal);

                if (schWithPosition.Item1 == this.topSchematicId && this.schematicEntries.TryGetValue(this.topSchematicId, out var topSchematicEntry))
                {
                    this.CollectSheetNumbers(topSchematicEntry, ref nextSheetDocumentNumber, sheetTotal, updatedSchematicsIds);
                }
            }
        }

        /// <summary>
        /// The shared visited set means a sheet reused under several parents is numbered and
        /// descended into only at its first occurrence.
        /// </summary>
        private void CollectSheetNumbers(SchematicEntry schematicEntry, ref int nextSheetDocumentNumber, int sheetTotal, HashSet<Layer2Id> updatedSchematicsIds)
        {
            var childSchematicInfos = schematicEntry.GetChildSchematicsInfos();
            if (childSchematicInfos.Count == 0)
            {
                return;
            }

            // Non-numeric schematics shouldn't land here, because it is not possible to be in the SchematicEntries, but just to be sure.
            foreach (var childSchematicWithPosition in this.GetSchematicsWithPositions(childSchematicInfos.Select(schInfo => schInfo.ChildSchematicId), updatedSchematicsIds).OrderBy(schWithPosition => schWithPosition.Item2))
            {
                this.AddSheetNumber(childSchematicWithPosition, ref nextSheetDocumentNumber, sheetTotal);

                if (this.schematicEntries.TryGetValue(childSchematicWithPosition.Item1, out var childSchematicEntry))
                {
                    this.CollectSheetNumbers(childSchematicEntry, ref nextSheetDocumentNumber, sheetTotal, updatedSchematicsIds);
                }
            }
        }

        /// <summary>
        /// Ids already seen are dropped; ids without a file path or document position get
        /// int.MaxValue so they sort last. Lazy iteration adds ids to the set as they are
        /// enumerated by OrderBy.
        /// </summary>
        private IEnumerable<Tuple<Layer2Id, int>> GetSchematicsWithPositions(IEnumerable<Layer2Id> schematicsIds, HashSet<Layer2Id> updatedSchematicsIds)
        {
            foreach (var schematicId in schematicsIds)
            {
                if (updatedSchematicsIds.Add(schematicId))
                {
                    if (this.schematicIdToFilePath.TryGetValue(schematicId, out var filePath) && this.projectDocumentsOrder.TryGetPositionByFilePath(filePath, out var position))
                    {
                        yield return Tuple.Create(schematicId, position);
                    }
                    else
                    {
                        yield return Tuple.Create(schematicId, int.MaxValue);
                    }
                }
            }
        }

        private void AddSheetNumber(Tuple<Layer2Id, int> schematicWithPosition, ref int nextSheetDocumentNumber, int sheetTotal)
        {
            // A position of int.MaxValue means that the schematic is not part of the current project.
            // We don't want obsolete schematics files to increment the counter, since they will be soon deleted from the project and won't be numerated.
            // Because the schematic files might be shared among multiple projects, continue the numbering from the previously valid schematic.
            if (schematicWithPosition.Item2 != int.MaxValue && this.isSchematicCapableToSheetNumberingAction(schematicWithPosition.Item1))
            {
                // Add throws on a duplicate id; GetSchematicsWithPositions prevents that by
                // yielding each id only once.
                this.sheetNumbers.Add(schematicWithPosition.Item1, nextSheetDocumentNumber++);
            }
        }
        #endregion
    }
}
