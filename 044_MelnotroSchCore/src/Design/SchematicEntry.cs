/*
 * Records one schematic's place in the sheet hierarchy: its links to parent sheets through sheet
 * symbols and its links to child sheets. The parent side is kept three ways (a list, a map keyed
 * by sheet symbol id and channel index, and a per-symbol count), and AddParentSchematicInfo and
 * RemoveParentSchematicInfo keep all three in step. Child links are a plain list.
 * SortSchematicsInfos orders both lists with SchematicEntryInfo.CompareTo.
 */
using Melnotro.Sch.Core.Utils;
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Design
{
    public class SchematicEntry
    {
        #region Private fields

        private readonly List<SchematicEntryInfo> parentSchematicsInfos = new List<SchematicEntryInfo>();
        private readonly List<SchematicEntryInfo> childSchematicsInfos = new List<SchematicEntryInfo>();
        /// <summary>
        /// One entry per sheet symbol and channel index pair, so each channel of a repeated symbol
        /// can be found directly.
        /// </summary>
        private readonly Dictionary<Tuple<Layer2Id, int>, SchematicEntryInfo> parentSchematicsInfosMap = new Dictionary<Tuple<Layer2Id, int>, SchematicEntryInfo>();
        /// <summary>
        /// Counts parent links per sheet symbol; a repeated symbol with channels 0, 1 and 2 has a
        /// count of 3.
        /// </summary>
        private readonly Dictionary<Layer2Id, int> parentSheetSymbolIdToSchematicsInfosCount = new Dictionary<Layer2Id, int>();

        #endregion

        public Layer2Id SchematicId { get; }

        public SchematicEntry(Layer2Id schematicId)
        {
            SchematicId = schematicId;
        }

        /// <summary>
        /// Copies the containers but not the SchematicEntryInfo instances, so UpdateChannelDetails
        /// on one info is visible through both entries.
        /// </summary>
        public SchematicEntry(SchematicEntry schematicEntry)
        {
            SchematicId = schematicEntry.SchematicId;

            parentSchematicsInfos.AddRange(schematicEntry.parentSchematicsInfos);
            childSchematicsInfos.AddRange(schematicEntry.childSchematicsInfos);
            foreach (var kvp in schematicEntry.parentSchematicsInfosMap)
            {
                parentSchematicsInfosMap.Add(kvp.Key, kvp.Value);
            }
            foreach (var kvp in schematicEntry.parentSheetSymbolIdToSchematicsInfosCount)
            {
                parentSheetSymbolIdToSchematicsInfosCount.Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Returns the live list, not a snapshot.
        /// </summary>
        public IReadOnlyList<SchematicEntryInfo> GetParentSchematicsInfos()
        {
            return parentSchematicsInfos;
        }

        public IReadOnlyList<SchematicEntryInfo> GetChildSchematicsInfos()
        {
            return childSchematicsInfos;
        }

        /// <summary>
        /// Returns null when there is no match. Links that do not come from a repeated symbol are
        /// keyed with MultipleNames.NoChannel.
        /// </summary>
        public SchematicEntryInfo GetParentSchematicInfo(Layer2Id parentSheetSymbolId, int channelIndex)
        {
            parentSchematicsInfosMap.TryGetValue(Tuple.Create(parentSheetSymbolId, channelIndex), out var parentSchematicInfo);
            return parentSchematicInfo;
        }

        public bool IsChildOfGivenSheetSymbol(Layer2Id parentSheetSymbolId)
        {
            return parentSheetSymbolIdToSchematicsInfosCount.ContainsKey(parentSheetSymbolId);
        }

        /// <summary>
        /// A second info with the same sheet symbol and channel index makes Dictionary.Add throw.
        /// </summary>
        public void AddParentSchematicInfo(SchematicEntryInfo parentSchematicInfo)
        {
            parentSchematicsInfos.Add(parentSchematicInfo);
            parentSchematicsInfosMap.Add(Tuple.Create(parentSchematicInfo.ParentSheetSymbolId, parentSchematicInfo.ChannelIndex), parentSchematicInfo);

            if (parentSheetSymbolIdToSchematicsInfosCount.TryGetValue(parentSchematicInfo.ParentSheetSymbolId, out int schematicInfosCount))
            {
                parentSheetSymbolIdToSchematicsInfosCount[parentSchematicInfo.ParentSheetSymbolId] = schematicInfosCount + 1;
            }
            else
            {
                parentSheetSymbolIdToSchematicsInfosCount[parentSchematicInfo.ParentSheetSymbolId] = 1;
            }
        }

        /// <summary>
        /// The info's sheet symbol must have been added before, or the count lookup throws
        /// KeyNotFoundException. The count drops by one, so 3 becomes 2, and at 1 the key is
        /// removed.
        /// </summary>
        public void RemoveParentSchematicInfo(SchematicEntryInfo parentSchematicInfo)
        {
            parentSchematicsInfos.Remove(parentSchematicInfo);
            parentSchematicsInfosMap.Remove(Tuple.Create(parentSchematicInfo.ParentSheetSymbolId, parentSchematicInfo.ChannelIndex));

            int schematicInfosCount = parentSheetSymbolIdToSchematicsInfosCount[parentSchematicInfo.ParentSheetSymbolId];
            if (schematicInfosCount != 1)
            {
                parentSheetSymbolIdToSchematicsInfosCount[parentSchematicInfo.ParentSheetSymbolId] = schematicInfosCount - 1;
            }
            else
            {
                parentSheetSymbolIdToSchematicsInfosCount.Remove(parentSchematicInfo.ParentSheetSymbolId);
            }
        }

        public void AddChildSchematicInfo(SchematicEntryInfo childSchematicInfo)
        {
            childSchematicsInfos.Add(childSchematicInfo);
        }

        public void RemoveChildSchematicInfo(SchematicEntryInfo childSchematicInfo)
        {
            childSchematicsInfos.Remove(childSchematicInfo);
        }

        /// <summary>
        /// Orders by instance name, then channel index, then channel value.
        /// </summary>
        public void SortSchematicsInfos()
        {
            parentSchematicsInfos.Sort();
            childSchematicsInfos.Sort();
        }
    }
}
