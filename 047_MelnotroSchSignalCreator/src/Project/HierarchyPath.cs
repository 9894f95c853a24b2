using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using NLog;
using System;

namespace Melnotro.Sch.SignalCreator.Project
{
    /// <summary>
    /// An immutable chain of sheet symbols from the top schematic down. The per-level lists always
    /// have the same length, one element per level. Only the Set*Bottom* methods change the bottom
    /// level, and they do not change the cached hash.
    /// </summary>
    public class HierarchyPath : IEquatable<HierarchyPath>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static readonly HierarchyPath Empty = new HierarchyPath();

        private readonly List<Layer2Id> idsPath;
        private readonly List<Layer2Id> schematicIdsPath;
        private readonly List<string> designatorsPath;
        private readonly List<int> localIndices;
        private readonly List<int> globalIndices;
        private readonly List<int> differentiateValues;
        private readonly List<int> channelValues;

        /// <summary>
        /// Computed once in each constructor from ids and designators only. The setters do not
        /// touch those values, so the hash stays valid after they run.
        /// </summary>
        private readonly int hashCodeValue;
        /// <summary>
        /// Filled lazily on the first call to GetUniqueIdsPathString; SetBottomChannelValue resets
        /// it, so channel values set later appear in it.
        /// </summary>
        private string uniqueIdsPathString;

        private HierarchyPath()
        {
            idsPath = new List<Layer2Id>();
            schematicIdsPath = new List<Layer2Id>();
            designatorsPath = new List<string>();
            localIndices = new List<int>();
            globalIndices = new List<int>();
            differentiateValues = new List<int>();
            channelValues = new List<int>();

            hashCodeValue = CalculateHashCode();
        }

        /// <summary>
        /// Copies every level except the last. The caller must guarantee that the path has at least
        /// two levels; MoveUp covers the shorter cases.
        /// </summary>
        private HierarchyPath(HierarchyPath hp)
        {
            int lastIndex = hp.idsPath.Count - 1;
            idsPath = hp.idsPath.GetRange(0, lastIndex);
            schematicIdsPath = hp.schematicIdsPath.GetRange(0, lastIndex);
            designatorsPath = hp.designatorsPath.GetRange(0, lastIndex);
            localIndices = hp.localIndices.GetRange(0, lastIndex);
            globalIndices = hp.globalIndices.GetRange(0, lastIndex);
            differentiateValues = hp.differentiateValues.GetRange(0, lastIndex);
            channelValues = hp.channelValues.GetRange(0, lastIndex);

            hashCodeValue = CalculateHashCode();
        }

        private HierarchyPath(HierarchyPath hp, Layer2Id id, Layer2Id schematicId, string designator)
        {
            idsPath = new List<Layer2Id>(hp.idsPath) { id };
            schematicIdsPath = new List<Layer2Id>(hp.schematicIdsPath) { schematicId };
            designatorsPath = new List<string>(hp.designatorsPath) { designator };

            // A new level starts with -1 indices and no channel until the Set*Bottom* methods fill
            // them.
            localIndices = new List<int>(hp.localIndices) { -1 };
            globalIndices = new List<int>(hp.globalIndices) { -1 };
            differentiateValues = new List<int>(hp.differentiateValues) { -1 };
            channelValues = new List<int>(hp.channelValues) { MultipleNames.NoChannel };

            hashCodeValue = CalculateHashCode();
        }

        #region Public_members

        /// <summary>
        /// Gets top schematic id in the path or Layer2Id.Empty if the path is empty.
        /// </summary>
        public Layer2Id GetTopId()
        {
            if (idsPath.Count == 0)
            {
                return Layer2Id.Empty;
            }
            return idsPath[0];
        }

        /// <summary>
        /// Gets bottom level SheetSymbol's id in the path or Layer2Id.Empty if the path is empty.
        /// </summary>
        public Layer2Id GetBottomId()
        {
            if (idsPath.Count == 0)
            {
                return Layer2Id.Empty;
            }
            return idsPath[idsPath.Count - 1];
        }

        /// <summary>
        /// Gets bottom schematic id in the path or Layer2Id.Empty if the path is empty.
        /// </summary>
        public Layer2Id GetBottomSchematicId()
        {
            if (schematicIdsPath.Count == 0)
            {
                return Layer2Id.Empty;
            }
            return schematicIdsPath[schematicIdsPath.Count - 1];
        }

        /// <summary>
        /// Gets bottom SheetSymbol designator in the path or null if the path is empty.
        /// </summary>
        public string GetBottomDesignator()
        {
            if (designatorsPath.Count == 0)
            {
                return null;
            }
            return designatorsPath[designatorsPath.Count - 1];
        }

        /// <summary>
        /// Gets local index for bottom SheetSymbol in the path or 0 if the path is empty.
        /// </summary>
        public int GetBottomLocalIndex()
        {
            if (localIndices.Count == 0)
            {
                return 0; // value is 0 because the object is at top level
            }
            return localIndices[localIndices.Count - 1];
        }

        /// <summary>
        /// Gets global index for bottom SheetSymbol in the path or 0 if the path is empty.
        /// </summary>
        public int GetBottomGlobalIndex()
        {
            if (globalIndices.Count == 0)
            {
                return 0; // value is 0 because the object is at top level
            }
            return globalIndices[globalIndices.Count - 1];
        }

        /// <summary>
        /// Gets differentiate value for bottom SheetSymbol in the path or 0 if the path is empty.
        /// </summary>
        public int GetBottomDifferentiateValue()
        {
            if (differentiateValues.Count == 0)
            {
                return 0;
            }
            return differentiateValues[differentiateValues.Count - 1];
        }

        /// <summary>
        /// Gets channel value for bottom SheetSymbol in the path or MultipleNames.NoChannel if the path is empty.
        /// </summary>
        public int GetBottomChannelValue()
        {
            if (channelValues.Count == 0)
            {
                return MultipleNames.NoChannel;
            }
            return channelValues[channelValues.Count - 1];
        }

        /// <summary>
        /// Ids path is a list of schematic sheet symbol ids from the top level to the bottom,
        /// e.g.
        /// if HP = TopSch1 -> [SheetSymbolId1(in TopSch1)] -> ChildSch1 -> [SheetSymbolId2(in ChildSch1)] -> GrandChildSch1,
        /// then HP.GetIdsPath = { SheetSymbolId1, SheetSymbolId2 }
        /// </summary>
        public IReadOnlyList<Layer2Id> GetIdsPath()
        {
            return idsPath;
        }

        /// <summary>
        /// This method adds channel values in hierarchical multichannel design,
        /// 
        /// e.g.
        /// if HP = TopSch1 -> [SheetSymbolId1]:6/8 -> ChildSch1(ComponentsNamesSufix="X") -> [SheetSymbolId2]:2/4 -> GrandchildSch1,
        /// then HP.GetUniqueIdsPath = { 6SheetSymbolId1, 2SheetSymbolId2 }
        /// </summary>
        public IEnumerable<Layer2Id> GetUniqueIdsPath()
        {
            for (int i = 0; i < idsPath.Count; i++)
            {
                if (channelValues[i] != MultipleNames.NoChannel)
                {
                    // A level with a channel gets the channel number prefixed to its id text, for
                    // example channel 6 on an id "A1B2" gives "6A1B2".
                    yield return new Layer2Id(channelValues[i] + idsPath[i].ToString());
                }
                else
                {
                    yield return idsPath[i];
                }
            }
        }

        /// <summary>
        /// Designators path is a list of designators of schematic sheet symbols, which represent this path element.
        /// 
        /// e.g.
        /// if HP = TopSch1 -> [SheetSymbolId1(designator = Sym1)] -> ChildSch1 -> [SheetSymbolId2(designator = Sym2)] -> GrandchildSch1,
        /// then HP.GetDesignatorsPath = { Sym1, Sym2 }
        /// </summary>
        public IReadOnlyList<string> GetDesignatorsPath()
        {
            return designatorsPath;
        }

        /// <summary>
        /// Gets local indices for schematic sheet symbols in this path.
        /// </summary>
        public IReadOnlyList<int> GetLocalIndices()
        {
            return localIndices;
        }

        /// <summary>
        /// Gets global indices for schematic sheet symbols in this path.
        /// </summary>
        public IReadOnlyList<int> GetGlobalIndices()
        {
            return globalIndices;
        }

        /// <summary>
        /// Gets differentiate values for schematic sheet symbols in this path.
        /// </summary>
        public IReadOnlyList<int> GetDifferentiateValues()
        {
            return differentiateValues;
        }

        /// <summary>
        /// Gets channel values for schematic sheet symbols in this path.
        /// </summary>
        public IReadOnlyList<int> GetChannelValues()
        {
            return channelValues;
        }

        /// <summary>
        /// Number of elements in hierarchical path.
        /// </summary>
        public int Length
        {
            get { return idsPath.Count; }
        }

        /// <summary>
        /// Gets an unique id path string with prefix tag for separator, which is '\'.
        /// </summary>
        /// <param name="instanceUniqueId">Optional instanceUniqueId parameter is a string which will be separated from the path with separator.</param>
        public string GetUniqueIdsPathString(string instanceUniqueId = null)
        {
            if (uniqueIdsPathString == null)
            {
                // Levels are joined with '\' and a leading '\' is added, e.g. "\6Id1\2Id2"; an
                // empty path gives an empty string.
                var path = string.Join("\\", GetUniqueIdsPath());
                if (path.Length != 0)
                {
                    path = "\\" + path;
                }
                uniqueIdsPathString = path;
            }
            if (instanceUniqueId != null)
            {
                if (instanceUniqueId.StartsWith("\\"))
                {
                    // This is only logged; the value is still appended.
                    Logger.Error("Passed instanceUniqueId parameter can't start with UniqueIdsPath's separator (\"{0}\").", instanceUniqueId);
                }
                return uniqueIdsPathString + "\\" + instanceUniqueId;
            }
            return uniqueIdsPathString;
        }

        /// <summary>
        /// Sets given local index to the last element in LocalIndices.
        /// </summary>
        public void SetBottomLocalIndex(int localIndex)
        {
            if (localIndices.Count != 0)
            {
                localIndices[localIndices.Count - 1] = localIndex;
            }
        }

        /// <summary>
        /// Sets given global index to the last element in GlobalIndices.
        /// </summary>
        public void SetBottomGlobalIndex(int globalIndex)
        {
            if (globalIndices.Count != 0)
            {
                globalIndices[globalIndices.Count - 1] = globalIndex;
            }
        }

        /// <summary>
        /// Sets given differentiate value to the last element in DifferentiateValues.
        /// </summary>
        public void SetBottomDifferentiateValue(int differentiateValue)
        {
            if (differentiateValues.Count != 0)
            {
                differentiateValues[differentiateValues.Count - 1] = differentiateValue;
            }
        }

        /// <summary>
        /// Sets given channel value to the last element in ChannelValues.
        /// </summary>
        public void SetBottomChannelValue(int channelValue)
        {
            if (channelValues.Count != 0)
            {
                channelValues[channelValues.Count - 1] = channelValue;
                uniqueIdsPathString = null;
            }
        }

        public HierarchyPath MoveUp()
        {
            int pathLength = idsPath.Count;
            switch (pathLength)
            {
                // Can't move up from the topmost level.
                case 1:
                    // Returns the shared Empty instance, so IsEmpty and reference comparisons work
                    // on the result.
                    return Empty;

                // The path is empty.
                case 0:
                    throw new InvalidOperationException("HierarchyPath is empty.");

                default:
                    return new HierarchyPath(this);
            }
        }

        public HierarchyPath MoveDown(Layer2Id id, Layer2Id schematicId, string designator)
        {
            return new HierarchyPath(this, id, schematicId, designator);
        }

        /// <summary>
        /// Returns true only for HierarchyPath.Empty.
        /// </summary>
        public bool IsEmpty()
        {
            return idsPath.Count == 0;
        }

        /// <summary>
        /// Returns true if the path is empty or its bottom element is the given sheet symbol with one of its channel designators.
        /// </summary>
        public bool IsBottomOfPath(SheetSymbol sheetSymbol, SchematicEntry childSchematicEntry)
        {
            if (IsEmpty())
            {
                return true;
            }
            // The bottom designator may be any of the symbol's channel names, and is compared
            // without regard to case.
            return GetBottomId().Equals(sheetSymbol.Id) &&
                    ChannelsNames.Create(sheetSymbol.GetDesignator(), sheetSymbol.Id, childSchematicEntry).GetNames()
                            .Contains(GetBottomDesignator(), StringComparer.OrdinalIgnoreCase);
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            if (designatorsPath.Count > 0)
            {
                return string.Join(" > ", designatorsPath);
            }
            else
            {
                return "---";
            }
        }

        public override bool Equals(object obj)
        {
            var hp = obj as HierarchyPath;
            if (hp != null)
            {
                return Equals(hp);
            }
            return false;
        }

        #endregion

        #region IEquatable<HierarchyPath> members
        public bool Equals(HierarchyPath other)
        {
            // Equality uses ids and designators, designators without regard to case; indices and
            // channel values are ignored, matching the hash.
            return other != null &&
                    idsPath.SequenceEqual(other.idsPath) &&
                    designatorsPath.SequenceEqual(other.designatorsPath, StringComparer.OrdinalIgnoreCase);
        }
        #endregion

        private int CalculateHashCode()
        {
            const int hashingBase = 19;
            const int hashingMultiplier = 31;
            int hashCode = hashingBase;
            foreach (var id in idsPath)
            {
                hashCode = hashCode * hashingMultiplier + id.GetHashCode();
            }
            foreach (var designator in designatorsPath)
            {
                // The case-insensitive hash keeps GetHashCode consistent with Equals, which
                // compares designators without regard to case.
                hashCode = hashCode * hashingMultiplier + StringComparer.OrdinalIgnoreCase.GetHashCode(designator);
            }
            return hashCode;
        }

        public override int GetHashCode()
        {
            return hashCodeValue;
        }
    }
}
