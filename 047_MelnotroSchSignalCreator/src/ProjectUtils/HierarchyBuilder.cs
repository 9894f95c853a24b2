/*
 * Works out, for every schematic in the project, each hierarchy path through which it is placed,
 * then attaches room details to each of those paths. The static Build creates a builder whose
 * GetAllHierarchy walks up through parent sheet symbols recursively, caching each schematic's list
 * in schAllPaths. SetHierarchyPathsFields then numbers the bottom level of each list with local,
 * global and differentiate values. Room details are filled in a second pass, only after every
 * schematic has its paths, because room naming and the duplicate-designator check read the
 * finished hierarchies of other schematics. ChannelInfo and
 * HierarchyPathByDesignatorWithLocalIndex supply the sort orders that this numbering depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Utils;

// at the end of this namespace are moved hierarchy builder classes because of circular dependency: SignalCreator -> OutputContextCreator -> SignalCreator
namespace Melnotro.Sch.SignalCreator.ProjectUtils
{
    public class HierarchyBuilder
    {
        // ----------------------------------------------------
        // Local field & constructor
        // ----------------------------------------------------
        private readonly ISchematicsCollection schematics;
        private readonly ProjectStructure projectStructure;
        /// <summary>
        /// Per-schematic cache of computed paths. An entry is stored before its parents are
        /// expanded, so if a schematic is reached again while it is still being expanded, the
        /// partly filled list is returned instead of recursing without end.
        /// </summary>
        private readonly Dictionary<Layer2Id, List<HierarchyPath>> schAllPaths = new Dictionary<Layer2Id, List<HierarchyPath>>();

        /// <summary>
        /// Private, so each call to the static Build gets a fresh builder with an empty cache.
        /// </summary>
        private HierarchyBuilder(ISchematicsCollection schematics, ProjectStructure projectStructure)
        {
            this.schematics = schematics;
            this.projectStructure = projectStructure;
        }

        // ----------------------------------------------------
        // Public methods
        // ----------------------------------------------------
        public static ProjectHierarchies Build(ProjectData project, ProjectStructure projectStructure)
        {
            HierarchyBuilder hierarchyBuilder = new HierarchyBuilder(project.Schematics, projectStructure);
            return hierarchyBuilder.Build(project);
        }

        // ----------------------------------------------------
        // Private methods
        // ----------------------------------------------------
        private ProjectHierarchies Build(ProjectData project)
        {
            ProjectHierarchies projectHierarchies = new ProjectHierarchies();

            // First pass: computing one schematic also computes and caches all of its ancestors,
            // so later iterations reuse those lists.
            foreach (SchematicData schematicData in schematics.Values)
            {
                projectHierarchies.Add(schematicData.Id, GetAllHierarchy(schematicData.Id));
            }

            // Created only after the first loop, because the room details it produces depend on
            // the completed hierarchies of every schematic.
            HierarchyBuilderRoomDetails hierarchyBuilderRoomDetails = new HierarchyBuilderRoomDetails(project, projectStructure, projectHierarchies);

            foreach (SchematicData schematicData in schematics.Values)
            {
                // Second pass: one RoomDetails per path, keyed by schematic and path.
                foreach (HierarchyPath hierarchyPath in projectHierarchies.GetAllHierarchy(schematicData.Id))
                {
                    projectHierarchies.AddRoomDetails(schematicData.Id, hierarchyPath, hierarchyBuilderRoomDetails.GetRoomDetails(schematicData, hierarchyPath));
                }
            }

            return projectHierarchies;
        }

        /// <summary>
        /// Returns one path per way the schematic is instantiated: each parent path is extended
        /// downward by the placing sheet symbol. For example, a parent reached by 2 paths that
        /// places this schematic through 2 sheet symbols yields 4 paths here.
        /// </summary>
        private List<HierarchyPath> GetAllHierarchy(Layer2Id schematicId)
        {
            if (schAllPaths.TryGetValue(schematicId, out List<HierarchyPath> result))
            {
                return result;
            }

            // The list is registered before any work so that recursive calls see it; every early
            // return below still leaves it cached.
            schAllPaths.Add(schematicId, result = new List<HierarchyPath>());

            // A schematic outside the main path gets no paths at all. This differs from a root,
            // which gets a single empty path.
            if (!projectStructure.IsSchematicInMainPath(schematicId))
            {
                return result;
            }

            // In a non-hierarchical mode, each schematic in the main path is treated as placed
            // once at the top.
            if (!Melnotro.Sch.Core.ProjectUtils.ProjectUtils.IsOneOfHierarchicalScopes(projectStructure.HierarchyMode))
            {
                result.Add(HierarchyPath.Empty);
                return result;
            }

            // The list gathers distinct parent placements so they can be ranked. The map finds a
            // placement again by instance name and sheet symbol id, and SetHierarchyPathsFields
            // builds that same key from each path's bottom designator and id.
            List<ChannelInfo> channelsInfos = new List<ChannelInfo>();
            Dictionary<Tuple<string, Layer2Id>, ChannelInfo> channelsInfosMap = new Dictionary<Tuple<string, Layer2Id>, ChannelInfo>();
            foreach (SchematicEntryInfo schParent in projectStructure.GetSchematicParentSchematicsInfos(schematicId))
            {
                SchematicData parentSch = schematics.Get(schParent.ParentSchematicId);
                // Parent entries whose schematic is missing, or whose object is not a SheetSymbol,
                // are skipped and add no paths.
                if (parentSch?.GetObject(schParent.ParentSheetSymbolId) is SheetSymbol parentSheetSymbol)
                {
                    string instanceName = schParent.InstanceName;
                    ChannelInfo channelInfo = new ChannelInfo(parentSch.GetName(), instanceName, schParent.ComesFromRepeatSheetSymbol, parentSheetSymbol.GetIndex(),
                                                              parentSheetSymbol.Location, parentSheetSymbol.Id);
                    // Contains relies on ChannelInfo.Equals across all six fields, so a repeated
                    // placement is stored once. The map keeps only the first ChannelInfo for a
                    // given key.
                    if (!channelsInfos.Contains(channelInfo))
                    {
                        channelsInfos.Add(channelInfo);
                        Tuple<string, Layer2Id> key = Tuple.Create(instanceName, parentSheetSymbol.Id);
                        if (!channelsInfosMap.ContainsKey(key))
                        {
                            channelsInfosMap.Add(key, channelInfo);
                        }
                    }

                    // When the parent is a root, its single empty path is extended to a one-level
                    // path.
                    foreach (HierarchyPath hierarchyPath in GetAllHierarchy(parentSch.Id))
                    {
                        result.Add(hierarchyPath.MoveDown(parentSheetSymbol.Id, parentSheetSymbol.GetSchematicId(), instanceName));
                        // The channel value goes onto the path just appended, which is always the
                        // last element.
                        result[result.Count - 1].SetBottomChannelValue(schParent.ChannelValue);
                    }
                }
            }

            // Reached when no parent produced a path, for example for a top-level schematic, so it
            // becomes a root with one empty path.
            if (result.Count == 0)
            {
                result.Add(HierarchyPath.Empty);
                return result;
            }

            // Only reached with at least one non-empty path, so every path has a bottom level to
            // number.
            SetHierarchyPathsFields(result, channelsInfos, channelsInfosMap);

            return result;
        }

        /// <summary>
        /// Sets three numbers on the bottom level of each path: the local index is the rank of its
        /// placement among distinct placements, the global index is its rank after a level-by-level
        /// sort, and the differentiate value counts repeats of the same designator.
        /// </summary>
        private void SetHierarchyPathsFields(List<HierarchyPath> list, List<ChannelInfo> channelsInfos, Dictionary<Tuple<string, Layer2Id>, ChannelInfo> channelsInfosMap)
        {
            // The sort uses ChannelInfo.CompareTo, so local indices follow schematic name, then
            // channel name, then the remaining placement fields.
            channelsInfos.Sort();

            foreach (HierarchyPath hierarchyPath in list)
            {
                Tuple<string, Layer2Id> key = Tuple.Create(hierarchyPath.GetBottomDesignator(), hierarchyPath.GetBottomId());
                // Every path built above must have a matching key. The dictionary indexer throws
                // KeyNotFoundException otherwise.
                ChannelInfo channelInfo = channelsInfosMap[key];
                // IndexOf uses the same Equals as the earlier Contains check, so the value equals
                // the placement's position in the sorted list.
                hierarchyPath.SetBottomLocalIndex(channelsInfos.IndexOf(channelInfo));
            }

            // Sorting compares designator plus local index at each level, so higher levels of the
            // path decide the order first.
            list.Sort(new HierarchyPathByDesignatorWithLocalIndex());
            for (int i = 0; i < list.Count; i++)
            {
                // The global index is the zero-based rank in this sorted order.
                list[i].SetBottomGlobalIndex(i);
            }

            // Paths are grouped by bottom designator, compared case-insensitively, and ordered by
            // channel value. Within a group the count rises 1, 2, 3; for designators U, U, V this
            // gives 1, 2, 1.
            int differentiateValue = 1;
            string previousDesignator = null;
            foreach (HierarchyPath hierarchyPath in list.OrderBy(hp => hp.GetBottomDesignator()).ThenBy(hp => hp.GetBottomChannelValue()))
            {
                string designator = hierarchyPath.GetBottomDesignator();
                if (previousDesignator != null && designator.Equals(previousDesignator, StringComparison.OrdinalIgnoreCase))
                {
                    differentiateValue++;
                }
                else
                {
                    differentiateValue = 1;
                }

                // Only paths without a channel use the running count. Channel paths take global
                // index + 1, so global index 3 gives 4.
                hierarchyPath.SetBottomDifferentiateValue(hierarchyPath.GetBottomChannelValue() == MultipleNames.NoChannel ? differentiateValue : hierarchyPath.GetBottomGlobalIndex() + 1);
                previousDesignator = designator;
            }
        }

        /// <summary>
        /// Value identity of one parent placement of the schematic. It drives both the duplicate
        /// check and the local-index ranking.
        /// </summary>
        private struct ChannelInfo : IEquatable<ChannelInfo>, IComparable<ChannelInfo>
        {
            // ----------------------------------------------------
            // Local field & constructors
            // ----------------------------------------------------
            private readonly string schematicName;
            private readonly string channelName;
            private readonly bool fromRepeatSheetSymbol;
            private readonly int sheetSymbolIndex;
            private readonly Point sheetSymbolLocation;
            private readonly Layer2Id sheetSymbolId;

            public ChannelInfo(string schematicName, string channelName, bool fromRepeatSheetSymbol, int sheetSymbolIndex, Point sheetSymbolLocation, Layer2Id sheetSymbolId)
            {
                this.schematicName = schematicName;
                this.channelName = channelName;
                this.fromRepeatSheetSymbol = fromRepeatSheetSymbol;
                this.sheetSymbolIndex = sheetSymbolIndex;
                this.sheetSymbolLocation = sheetSymbolLocation;
                this.sheetSymbolId = sheetSymbolId;
            }

            // ----------------------------------------------------
            // Public methods
            // ----------------------------------------------------
            public override bool Equals(object obj)
            {
                if (obj is ChannelInfo other)
                {
                    return Equals(other);
                }

                return false;
            }

            public bool Equals(ChannelInfo other)
            {
                return schematicName.Equals(other.schematicName, StringComparison.OrdinalIgnoreCase) &&
                       channelName.Equals(other.channelName, StringComparison.OrdinalIgnoreCase) &&
                       fromRepeatSheetSymbol == other.fromRepeatSheetSymbol &&
                       sheetSymbolIndex == other.sheetSymbolIndex &&
                       sheetSymbolLocation.Equals(other.sheetSymbolLocation) &&
                       sheetSymbolId.Equals(other.sheetSymbolId);
            }

            /// <summary>
            /// Hashes only the names and the index, all of which Equals also compares with the same
            /// case-insensitive rule, so equal values always hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                // unchecked lets the multiply-add wrap on overflow instead of throwing.
                unchecked
                {
                    int result = 19;
                    result = 31 * result + StringComparer.OrdinalIgnoreCase.GetHashCode(schematicName);
                    result = 31 * result + StringComparer.OrdinalIgnoreCase.GetHashCode(channelName);
                    result = 31 * result + sheetSymbolIndex;
                    return result;
                }
            }

            /// <summary>
            /// Ordering: schematic name ignoring case, then channel name by the alphanumeric
            /// comparer, then the repeat flag, then index and location, then the id text.
            /// </summary>
            public int CompareTo(ChannelInfo other)
            {
                int result = string.Compare(schematicName, other.schematicName, StringComparison.OrdinalIgnoreCase);
                if (result != 0)
                {
                    return result;
                }

                result = AlphaNumericComparatorFast.Instance.Compare(channelName, other.channelName);
                if (result != 0)
                {
                    return result;
                }

                result = fromRepeatSheetSymbol.CompareTo(other.fromRepeatSheetSymbol);
                if (result != 0)
                {
                    return result;
                }

                // Operands are swapped here, so a larger sheet symbol index sorts first.
                result = other.sheetSymbolIndex - sheetSymbolIndex;
                if (result != 0)
                {
                    return result;
                }

                // Also swapped, so locations sort in descending order.
                result = other.sheetSymbolLocation.CompareTo(sheetSymbolLocation);
                if (result != 0)
                {
                    return result;
                }

                // Final tiebreak on the id text, which separates distinct symbols that match on
                // every other field.
                return string.Compare(sheetSymbolId.ToString(), other.sheetSymbolId.ToString(), StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Orders paths level by level on designator joined with local index, falling back to
        /// length.
        /// </summary>
        private class HierarchyPathByDesignatorWithLocalIndex : IComparer<HierarchyPath>
        {
            // --------------------------------------------------------
            // IComparer<HierarchyPath> interface functions
            // --------------------------------------------------------
            public int Compare(HierarchyPath x, HierarchyPath y)
            {
                static string NameGenerator(HierarchyPath hp, int idx)
                {
                    // For designator "CH" with local index 0 at that level, the key is "CH0".
                    return hp.GetDesignatorsPath()[idx] + hp.GetLocalIndices()[idx];
                }

                // A null on either side is reported as equal.
                if (x == null || y == null)
                {
                    return 0;
                }

                for (int i = 0, minLength = Math.Min(x.Length, y.Length); i < minLength; i++)
                {
                    int compRes = AlphaNumericComparatorFast.Instance.Compare(NameGenerator(x, i), NameGenerator(y, i));
                    if (compRes != 0)
                    {
                        return compRes;
                    }
                }

                // When one path is a prefix of the other, the shorter one sorts first.
                return x.Length.CompareTo(y.Length);
            }
        }
    }

    /// <summary>
    /// Derives the display values of one path. It needs a fully built ProjectHierarchies, because
    /// naming looks at other paths of the same schematic.
    /// </summary>
    public class HierarchyBuilderRoomDetails
    {
        private readonly ProjectData project;
        private readonly ProjectStructure projectStructure;
        private readonly ProjectHierarchies hierarchies;

        public HierarchyBuilderRoomDetails(ProjectData project, ProjectStructure projectStructure, ProjectHierarchies hierarchies)
        {
            this.project = project;
            this.projectStructure = projectStructure;
            this.hierarchies = hierarchies;
        }

        public RoomDetails GetRoomDetails(SchematicData schematic, HierarchyPath hierarchyPath)
        {
            string roomName = GetRoomName(hierarchyPath);
            string channelPrefix = GetChannelPrefix(hierarchyPath);
            // The displayed sheet index is one-based, while the alphanumeric form below is given
            // the zero-based global index.
            string sheetIndex = (hierarchyPath.GetBottomGlobalIndex() + 1).ToString();
            string sheetIndexInAlphanumericForm = ConnectionUtils.GetIndexInAlphanumericForm(hierarchyPath.GetBottomGlobalIndex());
            string sheetSymbolDesignator = hierarchyPath.GetBottomDesignator();
            string sheetNumber = DocumentPropertiesUtils.GetCorrectSheetNumber(schematic, hierarchyPath);
            string totalSheets = DocumentPropertiesUtils.GetPhysicalDocumentNumber(schematic, hierarchyPath, projectStructure, project.Schematics);

            return new RoomDetails(roomName, channelPrefix, sheetIndex, sheetIndexInAlphanumericForm, sheetSymbolDesignator, sheetNumber, totalSheets);
        }

        // --------------------------------------------------------------------------
        // Local functions
        // --------------------------------------------------------------------------
        private string GetRoomName(HierarchyPath hierarchyPath)
        {
            // With a channel, only element 0 of the designator split is kept; without one, the
            // full designator is kept. The index is then appended, so designator "A" with no
            // channel and index 2 gives "A2" in numeric form.
            static string GetPartOfRoomName(string currDesignator, int currChannelValue, int indexToUse, bool swapToAlphanumericForm)
            {
                string designatorPrefix = currChannelValue != MultipleNames.NoChannel ? ConnectionUtils.GetDesignatorPrefixAndIndex(currDesignator, 0)[0] : currDesignator;
                string designatorPostfix = swapToAlphanumericForm ? ConnectionUtils.GetIndexInAlphanumericForm(indexToUse - 1) : indexToUse.ToString();
                return designatorPrefix + designatorPostfix;
            }

            string roomName = string.Empty;

            // A result of -1 means the path has no multichannel level, and the room name stays
            // empty.
            int startIndex = ConnectionSignalUtils.DefineBeginningOfMultiChannelIndex(hierarchyPath.GetIdsPath(), hierarchies, projectStructure);
            if (startIndex == -1)
            {
                return roomName;
            }

            Layer2Id currSymbolId = hierarchyPath.GetBottomId();
            // The first schematic id reported for the bottom sheet symbol, or the default when
            // there is none. It is used only for the duplicate check below.
            Layer2Id currSchId = projectStructure.GetSchematicIdsOfSheetSymbol(currSymbolId).FirstOrDefault();

            Melnotro.Sch.Data.Project.Project.ProjectOptions projOptions = project.GetOptions();
            RT_Workspace.TChannelRoomNamingStyle channelRoomNamingStyle = projOptions.ChannelRoomNamingStyle;

            // In the alternating style, even depths use the alphanumeric form: depth 0 gives true
            // and depth 1 gives false.
            bool GetSwapToAlphanumericForm(int hierarchyDepth)
            {
                switch (channelRoomNamingStyle)
                {
                    case RT_Workspace.TChannelRoomNamingStyle.csNaming_PowerPort_AlphaNumeric_Alternating:
                        return hierarchyDepth % 2 == 0;
                    case RT_Workspace.TChannelRoomNamingStyle.csNaming_Both_AlphaNumeric:
                    case RT_Workspace.TChannelRoomNamingStyle.csNaming_PowerPort_AlphaNumeric:
                        return true;
                    default:
                        return false;
                }
            }

            // When only the bottom level is multichannel and its designator is unique, the room
            // name is that designator, or its prefix plus the letter form of the channel value.
            if (hierarchyPath.Length - startIndex == 1 && !IsDesignatorDuplicated(currSchId, hierarchyPath.GetBottomDesignator(), currSymbolId))
            {
                int channelValue = hierarchyPath.GetBottomChannelValue();

                if (channelValue != MultipleNames.NoChannel && GetSwapToAlphanumericForm(hierarchyPath.Length - 1))
                {
                    // The channel value is reduced by 1 because the alphanumeric helper takes a
                    // zero-based index, as it does at the sheet index above.
                    roomName = ConnectionUtils.GetDesignatorPrefixAndIndex(hierarchyPath.GetBottomDesignator(), 0)[0] +
                               ConnectionUtils.GetIndexInAlphanumericForm(channelValue - 1);
                }
                else
                {
                    roomName = hierarchyPath.GetBottomDesignator();
                }
            }
            else switch (channelRoomNamingStyle)
            {
                case RT_Workspace.TChannelRoomNamingStyle.csNaming_Separate_Numeric:
                case RT_Workspace.TChannelRoomNamingStyle.csNaming_PowerPort_AlphaNumeric: // only the last designator is selected with AlphaNumeric system
                    // PowerPorts are always located at the top level of hierarchy so we can access to it safely
                    roomName = GetPartOfRoomName(hierarchyPath.GetBottomDesignator(), hierarchyPath.GetBottomChannelValue(), hierarchyPath.GetBottomDifferentiateValue(),
                                                 GetSwapToAlphanumericForm(hierarchyPath.Length - 1));
                    // These two styles name the room from the bottom level only, using the
                    // differentiate value computed by the builder.
                    break;
                // Concatenated mode
                default:
                    // Concatenated naming joins every level from startIndex. With numeric form,
                    // separator "_", no channels and global indices 0 and 1, levels "A" and "B"
                    // give "A1_B2".
                    for (int i = startIndex; i < hierarchyPath.Length; i++)
                    {
                        if (roomName != string.Empty)
                        {
                            // The separator goes between parts only, never before the first.
                            roomName += projOptions.ChannelRoomLevelSeparator;
                        }

                        int channelValue = hierarchyPath.GetChannelValues()[i];
                        // A set channel value is used as the index directly. Otherwise the
                        // zero-based global index is shifted to one-based.
                        int indexToUse = channelValue != MultipleNames.NoChannel ? channelValue : hierarchyPath.GetGlobalIndices()[i] + 1;

                        roomName += GetPartOfRoomName(hierarchyPath.GetDesignatorsPath()[i], channelValue, indexToUse, GetSwapToAlphanumericForm(i));
                    }
                    break;
            }

            return roomName;
        }

        private string GetChannelPrefix(HierarchyPath hierarchyPath)
        {
            // For a channel path whose bottom object is a sheet symbol, the prefix is the repeat
            // designator, or empty when the designator is not a repeat. Every other path uses its
            // bottom designator.
            if (hierarchyPath.GetBottomChannelValue() != MultipleNames.NoChannel && project.GetCoreObject(hierarchyPath.GetBottomId()) is SheetSymbol sheetSymbol)
            {
                RepeatsNames repeat = RepeatsNames.Create(sheetSymbol.GetDesignator());
                return repeat.IsRepeat ? repeat.Designator : string.Empty;
            }

            return hierarchyPath.GetBottomDesignator();
        }

        /// <summary>
        /// True when some other sheet symbol in this schematic's paths has the same designator,
        /// ignoring case. The symbol being checked and empty paths do not count.
        /// </summary>
        private bool IsDesignatorDuplicated(Layer2Id schematicId, string designatorToCheck, Layer2Id idToCheck)
        {
            IReadOnlyList<HierarchyPath> allHierarchies = hierarchies.GetAllHierarchy(schematicId);
            foreach (HierarchyPath hierarchyPath in allHierarchies)
            {
                if (!hierarchyPath.IsEmpty() && hierarchyPath.GetBottomDesignator().Equals(designatorToCheck, StringComparison.OrdinalIgnoreCase))
                {
                    if (!hierarchyPath.GetBottomId().Equals(idToCheck))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
