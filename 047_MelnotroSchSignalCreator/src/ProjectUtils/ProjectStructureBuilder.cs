/*
 * Builds a ProjectStructure from a schematic collection by turning sheet-symbol references into a
 * graph of parent/child link infos. The graph holds one entry per schematic plus a root entry
 * keyed by Layer2Id.Empty. Build runs its steps in a fixed order: it creates every entry before
 * adding any link, adds links schematic by schematic in alphanumeric name order, hangs unparented
 * schematics under the root, numbers repeat channels, sorts the info lists and then takes a copy.
 * Only after the copy does it choose the top schematic and, in hierarchical modes, unlink and drop
 * every entry not reachable from it, so the copy still holds those entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Driver;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.SignalCreator.ProjectUtils
{
    public class ProjectStructureBuilder
    {
        /// <summary>
        /// Read-only source for schematic data, name lookups and id lookups; Build and its helpers
        /// never change it.
        /// </summary>
        private readonly ISchematicsCollection schematics;

        /// <summary>
        /// Creates an instance of the <see cref="ProjectStructureBuilder"/> class.
        /// </summary>
        /// <param name="schematics">The input collection of the schematics.</param>
        public ProjectStructureBuilder(ISchematicsCollection schematics)
        {
            this.schematics = schematics;
        }

        /// <summary>
        /// Creates an instance of the <see cref="ProjectStructure"/> class.<br/>
        /// It retrieves the schematic entries information from the input schematic data collection.
        /// If the raw hierarchy mode is set to <see cref="RT_Workspace.TFlattenMode.None"/>
        /// the current detection mode is calculated for the retrieved schematic data values.<br/>  
        /// It calculates properly setup schematic entries.<br/>  
        /// NOTE: Adds empty root 'virtual' schematic entry (<see cref="RootEntryId"/>)<br/>  
        ///       that has info about all not nested schematics with instance names
        ///       equal to the schematics names.<br/>  
        /// Calculates the top-level schematic id and the list of the schematic ids from the 'no main path'  
        /// issues (if any).  
        /// </summary>
        /// <param name="rawHierarchyMode">The raw project structure mode (that could have
        /// the <see cref="RT_Workspace.TFlattenMode.None"/> value to be corrected).</param>
        public ProjectStructure Build(RT_Workspace.TFlattenMode rawHierarchyMode)
        {
            // A raw mode of None is replaced by a mode guessed from the schematic contents; any
            // other mode is kept as given.
            RT_Workspace.TFlattenMode hierarchyMode = DetectHierarchyMode(rawHierarchyMode);

            // Every schematic needs an entry before AnalyzeSchematicChildren runs, because it
            // indexes both the parent and the child entry by id.
            var schematicEntries = CreateEmptySchematicEntries();

            foreach (SchematicData schematic in schematics.Values)
                schematicEntries.Add(schematic.Id, new SchematicEntry(schematic.Id));

            // Walking schematics in alphanumeric name order makes the order in which link infos
            // are appended independent of the collection's own order.
            foreach (var schematic in schematics.Values.OrderBy(sch => sch.GetName(), AlphaNumericComparatorFast.Instance))
                AnalyzeSchematicChildren(schematic, schematicEntries);

            foreach (var item in schematicEntries)
            {
                // A schematic with no parent infos is not placed by any sheet symbol, so it
                // becomes a child of the root entry, with its own name as the instance name and no
                // sheet symbol id.
                if(item.Key != RootEntryId && item.Value.GetParentSchematicsInfos().Count == 0)
                {
                    var instanceName = schematics.Get(item.Key).GetName();
                    schematicEntries[RootEntryId].AddChildSchematicInfo(new SchematicEntryInfo(RootEntryId, item.Key, Layer2Id.Empty, instanceName));
                }
            }

            // Channel numbering must run after all parent infos exist, because it numbers them
            // across each child's whole parent list.
            UpdateChannelsDetails(schematicEntries);

            foreach (var schematicEntry in schematicEntries.Values)
                schematicEntry.SortSchematicsInfos();

            // The copy is taken before entries off the main path are removed, so it keeps the full
            // set of schematics and their links.
            var schematicEntriesCopy = GetSchematicEntriesCopy(schematicEntries);

            Layer2Id topSchematicId = GetTopSchematicId(schematicEntries);

            IReadOnlyList<Layer2Id> noMainPathSchematicsIds;

            // Layer2Id.Empty is also the root key, so this branch is skipped when the root has no
            // children; in that case no schematic is reported as off the main path.
            if (topSchematicId != Layer2Id.Empty)
            {
                noMainPathSchematicsIds = GetNoMainPathSchematicsIds(schematicEntries, topSchematicId);

                if (Melnotro.Sch.Core.ProjectUtils.ProjectUtils.IsOneOfHierarchicalScopes(hierarchyMode))
                    RemoveObsoleteHierarchyEntries(noMainPathSchematicsIds, schematicEntries);
            }
            else
                noMainPathSchematicsIds = new List<Layer2Id>();

            return new ProjectStructure(hierarchyMode, schematicEntries, schematicEntriesCopy, topSchematicId, noMainPathSchematicsIds);
        }

        // NOTE: The 'virtual' schematic entry
        private static readonly Layer2Id RootEntryId = Layer2Id.Empty;

        /// <summary>
        /// Seeds a new entries dictionary with the root entry alone; Build adds a real entry for
        /// each schematic on top of it.
        /// </summary>
        public static Dictionary<Layer2Id, SchematicEntry> CreateEmptySchematicEntries()
        {
            return new Dictionary<Layer2Id, SchematicEntry>
            {
                [RootEntryId] = new SchematicEntry(Layer2Id.Empty),
            };
        }

        /// <summary>
        /// The checks run in priority order: a sheet entry in any schematic means Hierarchical even
        /// when ports also exist, and Physical is the fallback when neither is found.
        /// </summary>
        private RT_Workspace.TFlattenMode DetectHierarchyMode(RT_Workspace.TFlattenMode rawHierarchyMode)
        {
            if (rawHierarchyMode != RT_Workspace.TFlattenMode.None)
                return rawHierarchyMode;

            // if there are any sheet entries then it is the hierarchical project
            foreach (var schematic in schematics.Values)
                if (schematic.GetSheetSymbols(true).Any(ss => ss.GetSheetEntries().Any()))
                    return RT_Workspace.TFlattenMode.Hierarchical;

            // if there are any ports then it is the logical project
            foreach (var schematic in schematics.Values)
                if (schematic.GetPortsCollector().Occurrences.Values.Any(list => list.Count != 0))
                    return RT_Workspace.TFlattenMode.Logical;

            // else it is the flat project
            return RT_Workspace.TFlattenMode.Physical;
        }

        /// <summary>
        /// Symbols are visited by index, so for one parent the child infos are appended in symbol
        /// order, and within a symbol in the order of its schematic names.
        /// </summary>
        private void AnalyzeSchematicChildren(SchematicData schematic, Dictionary<Layer2Id, SchematicEntry> schematicEntries)
        {
            foreach (var symbol in schematic.GetSheetSymbols(true).OrderBy(symbol => symbol.GetIndex()))
            foreach (var childSchematicName in symbol.GetSymbolSchematicNames())
            {
                // Names that resolve to no schematic, and symbols that point back at their own
                // schematic, create no link; this keeps an entry from being its own child.
                if (!schematics.TryGetId(childSchematicName, out Layer2Id childSchematicId) ||
                    childSchematicId.Equals(schematic.Id))
                    continue;

                // The designator decides whether the symbol is a repeat; a repeat produces one
                // link info per channel, each with its index i and the value for that index.
                var repeatsNames = RepeatsNames.Create(symbol.GetDesignator());

                if (repeatsNames.IsRepeat)
                {
                    for (int i = 0; i < repeatsNames.Count; i++)
                    {
                        var info = new SchematicEntryInfo(schematic.Id, childSchematicId, symbol.Id, repeatsNames.Designator, i, repeatsNames.GetValue(i));
                        
                        // The same info object goes into the parent's child list and into the
                        // child's parent list, so both sides describe one link.
                        schematicEntries[schematic.Id].AddChildSchematicInfo(info);
                        schematicEntries[childSchematicId].AddParentSchematicInfo(info);
                    }
                }
                else
                {
                    var info = new SchematicEntryInfo(schematic.Id, childSchematicId, symbol.Id, symbol.GetDesignator());

                    schematicEntries[schematic.Id].AddChildSchematicInfo(info);
                    schematicEntries[childSchematicId].AddParentSchematicInfo(info);
                }
            }
        }

        /// <summary>
        /// Within each child entry, parent infos from repeat symbols that share an instance name
        /// (ignoring case) are numbered 1, 2, 3, … in channel-value order. A new name restarts at
        /// 1, and a non-repeat info in between resets the numbering. For example, three repeat
        /// infos named X and then two named Y get 1, 2, 3 and then 1, 2.
        /// </summary>
        private void UpdateChannelsDetails(Dictionary<Layer2Id, SchematicEntry> schematicEntries)
        {
            foreach (var schematicEntry in schematicEntries.Values)
            {
                string lastInstanceName = string.Empty;
                int channelIndex = 1;

                foreach (var info in schematicEntry.GetParentSchematicsInfos().OrderBy(info => info.InstanceName, StringComparer.OrdinalIgnoreCase).ThenBy(info => info.ChannelValue))
                {
                    if (info.ComesFromRepeatSheetSymbol)
                    {
                        string instanceName = info.InstanceName;

                        if (lastInstanceName.Length == 0)
                        {
                            lastInstanceName = instanceName;
                            info.UpdateChannelDetails(channelIndex);
                            channelIndex++;
                        }
                        else
                        {
                            if (!instanceName.Equals(lastInstanceName, StringComparison.OrdinalIgnoreCase))
                            {
                                lastInstanceName = instanceName;
                                // The current info takes channel 1 here, so the next info with the
                                // same name must continue at 2.
                                channelIndex = 2;
                                info.UpdateChannelDetails(1);
                            }
                            else
                            {
                                info.UpdateChannelDetails(channelIndex);
                                channelIndex++;
                            }
                        }
                    }
                    else
                    {
                        lastInstanceName = string.Empty;
                        channelIndex = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Each entry is rebuilt through SchematicEntry's copying constructor, so removals made
        /// later on the working dictionary leave this result unchanged.
        /// </summary>
        private IReadOnlyDictionary<Layer2Id, SchematicEntry> GetSchematicEntriesCopy(Dictionary<Layer2Id, SchematicEntry> schematicEntries)
        {
            var result = new Dictionary<Layer2Id, SchematicEntry>();

            foreach (var item in schematicEntries)
                result.Add(item.Key, new SchematicEntry(item.Value));

            return result;
        }

        /// <summary>
        /// Returns Layer2Id.Empty when the root entry is missing or has no children, and returns
        /// the root's only child directly.
        /// </summary>
        private Layer2Id GetTopSchematicId(Dictionary<Layer2Id, SchematicEntry> schematicEntries)
        {
            if (TryGetRootEntry(schematicEntries, out var rootSchematicEntry))
            {
                // NOTE: With multiple root schematics the one with the most children wins,
                // ties are resolved by the schematic name.
                var infos = rootSchematicEntry.GetChildSchematicsInfos();

                if (infos.Count > 1)
                {
                    var topInfo = infos[0];
                    // The score is the number of child infos, so a repeat symbol counts once per
                    // channel. For example, if root children A, B and C have 2, 5 and 5 infos, B
                    // takes the lead and keeps it over C, because "B" does not sort after "C".
                    int max = schematicEntries[topInfo.ChildSchematicId].GetChildSchematicsInfos().Count;

                    schematics.TryGet(topInfo.ChildSchematicId, out var topSchematic);

                    for (int i = 1; i < infos.Count; i++)
                    {
                        var info = infos[i];

                        var count = schematicEntries[info.ChildSchematicId].GetChildSchematicsInfos().Count;

                        if (max < count)
                        {
                            topInfo = info;
                            max = count;

                            schematics.TryGet(info.ChildSchematicId, out topSchematic);
                        }
                        else if (max == count)
                        {
                            schematics.TryGet(info.ChildSchematicId, out var schematic);

                            // A positive result means the current leader's name sorts after the
                            // candidate's, so on equal counts the alphanumerically smaller name
                            // wins.
                            if (AlphaNumericComparatorFast.Instance.Compare(topSchematic?.GetName(), schematic?.GetName()) > 0)
                            {
                                topInfo = info;
                                topSchematic = schematic;
                            }
                        }
                    }

                    return topInfo.ChildSchematicId;
                }

                return infos.FirstOrDefault()?.ChildSchematicId ?? Layer2Id.Empty;
            }

            return Layer2Id.Empty;
        }

        /// <summary>
        /// Runs a breadth-first walk from the top schematic through child links and returns every
        /// entry key the walk never reached. These include other root-level schematics and anything
        /// reachable only through them.
        /// </summary>
        private IReadOnlyList<Layer2Id> GetNoMainPathSchematicsIds(Dictionary<Layer2Id, SchematicEntry> schematicEntries, Layer2Id topSchematicId)
        {
            var deviations = new List<Layer2Id>();

            // calculate the 'top schematic main path'
            var topSchematicIdsSet = new HashSet<Layer2Id> { RootEntryId };

            var processQueue = new Queue<SchematicEntry>();

            if (schematicEntries.TryGetValue(topSchematicId, out var topEntry))
                processQueue.Enqueue(topEntry);

            while (processQueue.Count > 0)
            {
                var schematicEntry = processQueue.Dequeue();

                // Add returns false for an entry already visited, so each entry expands its
                // children once and link cycles cannot loop forever.
                if (topSchematicIdsSet.Add(schematicEntry.SchematicId))
                    foreach (var child in schematicEntry.GetChildSchematicsInfos())
                        if (schematicEntries.TryGetValue(child.ChildSchematicId, out var childEntry))
                            processQueue.Enqueue(childEntry);
            }

            // calculate the deviations schematics ids
            foreach (var id in schematicEntries.Keys.ToList())
                if (!topSchematicIdsSet.Contains(id))
                    deviations.Add(id);

            return deviations;
        }

        /// <summary>
        /// Only Build calls this, and only for hierarchical scopes and when a top schematic exists;
        /// each listed id is unlinked from its neighbours and then dropped from the dictionary.
        /// </summary>
        private void RemoveObsoleteHierarchyEntries(IReadOnlyList<Layer2Id> noMainPathSchematicsIds, Dictionary<Layer2Id, SchematicEntry> schematicEntries)
        {
            foreach (var schematicId in noMainPathSchematicsIds)
                RemoveSchematicEntry(schematicId, schematicEntries);
        }

        private void RemoveSchematicEntry(Layer2Id schematicId, Dictionary<Layer2Id, SchematicEntry> schematicEntries)
        {
            if (!schematicEntries.TryGetValue(schematicId, out var schematicEntry))
                return;

            foreach (var child in schematicEntry.GetChildSchematicsInfos())
            {
                if (schematicEntries.TryGetValue(child.ChildSchematicId, out var childEntry))
                {
                    var parentInfos = childEntry.GetParentSchematicsInfos();

                    // The indices are walked from the end, so removing an info cannot skip the
                    // ones still to be checked if the list shrinks.
                    for (int i = parentInfos.Count - 1; i >= 0; i--)
                    {
                        if (parentInfos[i].ParentSchematicId.Equals(schematicId))
                        {
                            childEntry.RemoveParentSchematicInfo(parentInfos[i]);
                        }
                    }
                }
            }

            foreach (var parent in schematicEntry.GetParentSchematicsInfos())
            {
                if (schematicEntries.TryGetValue(parent.ChildSchematicId, out var parentEntry))
                {
                    var children = parentEntry.GetChildSchematicsInfos();

                    for (int i = children.Count - 1; i >= 0; i--)
                    {
                        if (children[i].ChildSchematicId.Equals(schematicId))
                        {
                           parentEntry.RemoveChildSchematicInfo(children[i]);
                        }
                    }
                }
            }

            // The entry is removed last, after the loops above have finished reading its info
            // lists.
            schematicEntries.Remove(schematicId);
        }

        /// <summary>
        /// Looks up the root entry by its Layer2Id.Empty key.
        /// </summary>
        private bool TryGetRootEntry(IReadOnlyDictionary<Layer2Id, SchematicEntry> schematicEntries, out SchematicEntry rootEntry)
        {
            return schematicEntries.TryGetValue(RootEntryId, out rootEntry);
        }
    }
}
