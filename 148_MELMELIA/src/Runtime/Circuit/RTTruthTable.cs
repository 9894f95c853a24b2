/*
 * Holds a logic block's truth table as rows of pin values, tracks which rows are still available
 * under constraints, and keeps a default row: the best-ranked row that is still available. The
 * constructor copies rows and availability from a TruthTableBuilder and ranks every row by a
 * four-level score. It then builds per-pin lists of conflicting rows, so ExtractConstrainedRows
 * can disable rows by lookup instead of by scanning. Disabling, reinserting and preference changes
 * all move DefaultRowIndex, whose setter raises IsDefaultIndexDirty. For protobuf the rows are
 * flattened column-major, and PostDeserialize must be called after deserialization to rebuild the
 * ranking, conflict lists and asymmetric-node flags.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Runtime.LogicDynamicCore;

namespace MELMELIA.Runtime.Circuit
{
    /// <summary>
    /// m_rows is the working table indexed [row][pin]; m_rowAvailable, m_rowRanks and
    /// m_rankedRowIndices are indexed by row number, and the conflict lists by pin.
    /// </summary>
    [ProtoContract(IgnoreListHandling = true)]
    public class RTTruthTable
    {
        // Fields to be serialized
        [ProtoMember(1)]
        private readonly RTLogicBlock m_rtLogicBlock;
        /// <summary>
        /// Index of the best-ranked available row, or -1 when no row is available (see
        /// PickNewBestScore).
        /// </summary>
        [ProtoMember(2)]
        private int m_defaultRowIndex;
        /// <summary>
        /// Count of available rows; decremented on each disable, incremented on each reinsert, and
        /// recomputed from m_rowAvailable in RestoreState.
        /// </summary>
        [ProtoMember(3)]
        private int m_constrainedNumRows;
        /// <summary>
        /// Replaced wholesale by SetPreferences; feeds level 0 of each row's score, together with
        /// the XJEase preferences.
        /// </summary>
        [ProtoMember(4)]
        private readonly List<RTLogicConstraint> m_preferences = new List<RTLogicConstraint>();
        [ProtoMember(5)]
        private readonly bool[] m_rowAvailable;
        /// <summary>
        /// m_rankedRowIndices lists row numbers in ranking order, with position 0 tried first, and
        /// m_rowRanks is its inverse, giving each row's position; e.g. if the ranking is {2,0,1}
        /// then m_rowRanks is {1,2,0}.
        /// </summary>
        [ProtoMember(6)]
        private int[] m_rankedRowIndices;
        [ProtoMember(7)]
        private int[] m_rowRanks;
        [ProtoMember(8)]
        private readonly int m_numPins;
        [ProtoMember(9)]
        private readonly int m_numRows;

        public int NumRows { get { return m_numRows; } }

        public int DefaultRowIndex
        {
            get => m_defaultRowIndex;
            // Any change of value raises IsDefaultIndexDirty; nothing in this class ever sets the
            // flag back to false.
            set
            {
                if (value != m_defaultRowIndex)
                    IsDefaultIndexDirty = true;
                m_defaultRowIndex = value;
            }
        }
        public int ConstrainedNumRows { get { return m_constrainedNumRows; } }

        /// <summary>
        /// Filled only around serialization: SerializeTableData builds it from m_rows, and
        /// DeserializeTableData reads it back and then nulls it.
        /// </summary>
        [ProtoMember(10)]
        private TTPinVal[] m_serializedTable;
        private TTPinVal[][] m_rows;

        /// <summary>
        /// Per-pin lists of row numbers whose value in that pin conflicts with one kind of
        /// constraint; they are built once over all rows, available or not, so readers must still
        /// check m_rowAvailable.
        /// </summary>
        private List<int>[] m_driveLowConflictingRows;
        private List<int>[] m_driveHighConflictingRows;
        private List<int>[] m_driveInputConflictingRows;
        /// <summary>
        /// Rows that conflict both with the drive value and with the Input output type, so they
        /// satisfy neither alternative of a DriveValueOrOutput constraint.
        /// </summary>
        private List<int>[] m_driveLowOrInputorZConflictingRows;
        private List<int>[] m_driveHighOrInputorZConflictingRows;
        private List<int>[] m_drivingOutputConflictingRows;
        private List<int>[] m_inputOnlyConflictingRows;
        private List<int>[] m_inputOrZConflictingRows;
        /// <summary>
        /// Per-pin flag computed by CalculateCachedAsymOutputNode.
        /// </summary>
        private List<bool> m_asymNodes;

        /// <summary>
        /// Holds at most one entry per node (see AddXJEasePreference); in scoring these only count
        /// against conflicting rows, unlike m_preferences.
        /// </summary>
        private readonly List<RTLogicConstraint> m_xjeasePreferences = new List<RTLogicConstraint>();

        /// <summary>
        /// Returns a copy, so callers cannot alter the stored ranking.
        /// </summary>
        internal List<int> RankedRowIndices => new List<int>(m_rankedRowIndices);

        internal bool IsDefaultIndexDirty;


        /// <summary>
        /// Parameterless constructor for deserialization; the default index is marked dirty because
        /// it is recomputed once the caches are rebuilt.
        /// </summary>
        private RTTruthTable()
        {
            IsDefaultIndexDirty = true;
        }

        internal RTTruthTable(RTLogicBlock rtblock, TruthTableBuilder ttBuilder)
        {
            m_rtLogicBlock = rtblock;
            // The loop below runs over the length of AvailableRows, so that length must equal
            // NumRows for every entry of m_rows to be filled.
            m_rows = new TTPinVal[ttBuilder.NumRows][];
            m_rowAvailable = ttBuilder.AvailableRows.ToArray();
            m_rankedRowIndices = new int[ttBuilder.NumRows];
            m_rowRanks = new int[ttBuilder.NumRows];
            var numPinsInBlock = ttBuilder.NumPins;
            for (int i = 0; i < m_rowAvailable.Length; i++)
            {
                m_rows[i] = new TTPinVal[ttBuilder.NumPins];
                for (int j = 0; j < numPinsInBlock; j++)
                {
                    m_rows[i][j] = ttBuilder.GetPinVal(i, j);
                }
            }
            // These must be set before SetupCachedData, which ranks rows by looping over
            // m_numRows, and before SetupCachedConstraintData, which sizes the conflict lists from
            // m_numPins.
            m_numPins = ttBuilder.NumPins;
            m_numRows = ttBuilder.NumRows;
            SetupCachedData();
            m_constrainedNumRows = ttBuilder.ConstrainedNumRows;
            SetupCachedConstraintData();
        }

        /// <summary>
        /// Disables every currently available row that conflicts with c on c's node, using the
        /// precomputed per-pin list for the constraint's kind, and records those rows in
        /// c.AttachedRows.
        /// </summary>
        public void ExtractConstrainedRows(RTLogicConstraint c)
        {
            var rowsToDisable = new List<int>();
            var index = c.Node.NodeIndex;
            List<int>[] conflictArray = null;
            if (c.ConstraintType == RTLogicConstraintType.DriveValue)
            {
                switch (c.Value)
                {
                    case DriveValue.DN:
                        conflictArray = m_driveLowConflictingRows;
                        break;

                    case DriveValue.UP:
                        conflictArray = m_driveHighConflictingRows;
                        break;

                    case DriveValue.IN:
                        conflictArray = m_driveInputConflictingRows;
                        break;

                    default:
                        throw new ArgumentException("Unknown drive value in constraint");
                }
            }
            else if (c.ConstraintType == RTLogicConstraintType.DriveValueOrOutput)
            {
                // UP selects the high list; any other value, not only DN, selects the low list.
                conflictArray = c.Value == DriveValue.UP
                                ? m_driveHighOrInputorZConflictingRows
                                : m_driveLowOrInputorZConflictingRows;
            }
            else if (c.ConstraintType == RTLogicConstraintType.OutputTypeOnly)
            {
                switch (c.OutputType)
                {
                    case TTOutputType.Drive:
                        conflictArray = m_drivingOutputConflictingRows;
                        break;

                    case TTOutputType.InputOnly:
                        conflictArray = m_inputOnlyConflictingRows;
                        break;

                    case TTOutputType.Input:
                        conflictArray = m_inputOrZConflictingRows;
                        break;

                    default:
                        throw new ArgumentException("Unknown output-type constraint");
                }
            }

            // Rows that are already unavailable are skipped, so a row disabled earlier is not
            // attached to c as well.
            for (int i = 0; i < conflictArray[index].Count; i++)
            {
                var rowNo = conflictArray[index][i];
                if (m_rowAvailable[rowNo])
                {
                    c.AttachedRows.Add(rowNo);
                    rowsToDisable.Add(rowNo);
                }
            }

            for (int i = 0; i < rowsToDisable.Count; i++)
            {
                // Do not propagate this change to RTTruthTableFactory.
                // RTTruthTableFactory is only used for creating RTLogicBlocks and there's no need for both
                // RTTruthTableFactory and RTLogicBlock to have their own view of what rows are available.
                // Offering a choice between the two makes the code harder to maintain and can allow inconsistent
                // state.
                DisableTruthTableRow(rowsToDisable[i]);
            }
        }

        /// <summary>
        /// Needs an available row: DefaultRowIndex is -1 once every row is disabled.
        /// </summary>
        internal TTPinVal[] PickDefaultRow()
        {
            return m_rows[m_defaultRowIndex];
        }


        /// <summary>
        /// Makes a row available again and counts it. The row becomes the default if there was
        /// none, or if it ranks earlier than the current default; e.g. with m_rowRanks[default]=4
        /// and m_rowRanks[rowNo]=1 the reinserted row wins. Expects a row that is currently
        /// disabled, since the count is incremented unconditionally.
        /// </summary>
        internal void ReInsertRow(int rowNo)
        {
            m_rowAvailable[rowNo] = true;
            m_constrainedNumRows++;
            if (m_defaultRowIndex == -1)
            {
                DefaultRowIndex = rowNo;
            }
            else
            {
                if (m_rowRanks[m_defaultRowIndex] > m_rowRanks[rowNo])
                {
                    DefaultRowIndex = rowNo;
                }
            }
        }


        /// <summary>
        /// Replaces all preferences and re-ranks every row, because preferences set the top level
        /// of each row's score.
        /// </summary>
        internal void SetPreferences(IEnumerable<RTLogicConstraint> constraints)
        {
            m_preferences.Clear();
            m_preferences.AddRange(constraints);
            DefaultRowIndex = RankRowsByGoodnessAndFindNewBestRow();
        }

        internal bool HasPreference { get { return m_preferences.Count > 0; } }


        /// <summary>
        /// Adds c unless a preference for the same node is already held, so the first one per node
        /// wins and later ones are dropped without re-ranking.
        /// </summary>
        internal void AddXJEasePreference(RTLogicConstraint c)
        {
            bool allow = true;
            for (int i = 0; i < m_xjeasePreferences.Count; i++)
            {
                if (m_xjeasePreferences[i].Node == c.Node)
                {
                    allow = false;
                    break;
                }
            }

            if (allow)
            {
                m_xjeasePreferences.Add(c);
                DefaultRowIndex = RankRowsByGoodnessAndFindNewBestRow();
            }
        }

        /// <summary>
        /// Re-ranks because XJEase conflicts lower level 0 of the row scores.
        /// </summary>
        internal void ClearXJEasePreferences()
        {
            m_xjeasePreferences.Clear();
            DefaultRowIndex = RankRowsByGoodnessAndFindNewBestRow();
        }

        internal bool RowAvailable(int index)
        {
            return m_rowAvailable[index];
        }

        /// <summary>
        /// Must follow deserialization: the conflict lists and asymmetric-node flags are not
        /// serialized, and the ranking is recomputed from the current preferences.
        /// </summary>
        internal void PostDeserialize()
        {
            SetupCachedData();
            SetupCachedConstraintData();
        }

        /// <summary>
        /// Re-ranks and raises the dirty flag even when the default index comes out unchanged.
        /// </summary>
        internal void SetupCachedData()
        {
            DefaultRowIndex = RankRowsByGoodnessAndFindNewBestRow();
            IsDefaultIndexDirty = true;
        }

        /// <summary>
        /// For each pin, builds eight lists of row numbers whose value conflicts with a drive value
        /// or an output type, scanning all rows in ascending order regardless of availability, and
        /// then computes the asymmetric-node flags.
        /// </summary>
        private void SetupCachedConstraintData()
        {
            int numPins = m_numPins;
            m_driveLowConflictingRows = new List<int>[numPins];
            m_driveHighConflictingRows = new List<int>[numPins];
            m_driveInputConflictingRows = new List<int>[numPins];
            m_driveLowOrInputorZConflictingRows = new List<int>[numPins];
            m_driveHighOrInputorZConflictingRows = new List<int>[numPins];
            m_drivingOutputConflictingRows = new List<int>[numPins];
            m_inputOnlyConflictingRows = new List<int>[numPins];
            m_inputOrZConflictingRows = new List<int>[numPins];
            for (int i = 0; i < numPins; i++)
            {
                m_driveHighConflictingRows[i] = new List<int>();
                m_driveLowConflictingRows[i] = new List<int>();
                m_driveInputConflictingRows[i] = new List<int>();
                m_driveHighOrInputorZConflictingRows[i] = new List<int>();
                m_driveLowOrInputorZConflictingRows[i] = new List<int>();
                m_drivingOutputConflictingRows[i] = new List<int>();
                m_inputOnlyConflictingRows[i] = new List<int>();
                m_inputOrZConflictingRows[i] = new List<int>();
                for (int j = 0; j < m_numRows; j++)
                {
                    if (m_rowAvailable != null)
                    {
                        TTPinVal val = m_rows[j][i];
                        if (val.ConflictsValueWith(DriveValue.DN))
                        {
                            m_driveLowConflictingRows[i].Add(j);
                        }
                        if (val.ConflictsValueWith(DriveValue.UP))
                        {
                            m_driveHighConflictingRows[i].Add(j);
                        }
                        if (val.ConflictsValueWith(DriveValue.IN))
                        {
                            m_driveInputConflictingRows[i].Add(j);
                        }
                        if (val.ConflictsValueWith(TTOutputType.Drive))
                        {
                            m_drivingOutputConflictingRows[i].Add(j);
                        }
                        if (val.ConflictsValueWith(TTOutputType.InputOnly))
                        {
                            m_inputOnlyConflictingRows[i].Add(j);
                        }
                        if (val.ConflictsValueWith(TTOutputType.Input))
                        {
                            m_inputOrZConflictingRows[i].Add(j);
                        }
                        // A row lands here only if it conflicts with DN and also with the Input
                        // type, so it fails both alternatives of a DriveValueOrOutput constraint
                        // that is not UP.
                        if (val.ConflictsValueWith(DriveValue.DN) && val.ConflictsValueWith(TTOutputType.Input))
                        {
                            m_driveLowOrInputorZConflictingRows[i].Add(j);
                        }
                        if (val.ConflictsValueWith(DriveValue.UP) && val.ConflictsValueWith(TTOutputType.Input))
                        {
                            m_driveHighOrInputorZConflictingRows[i].Add(j);
                        }
                    }
                }
            }

            m_asymNodes = new List<bool>(m_numPins);
            for (int i = 0; i < m_numPins; i++)
            {
                m_asymNodes.Add(CalculateCachedAsymOutputNode(i));
            }
        }

        /// <summary>
        /// Valid only after SetupCachedConstraintData has run.
        /// </summary>
        internal bool IsAsymOutputNode(int nodeIndex)
        {
            return m_asymNodes[nodeIndex];
        }

        // Check if the truth table contains the value for the given node
        // @param node- the node that the value would be driven on.
        internal bool ValueAvailable(int nodeIndex, TTPinVal value)
        {
            // Only available rows count; ValuePossible also searches the disabled rows.
            for (int j = 0; j < m_numRows; j++)
            {
                if (m_rowAvailable[j] && m_rows[j][nodeIndex] == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like ValueAvailable, but it also checks disabled rows, so it answers whether the value
        /// occurs anywhere in the column.
        /// </summary>
        internal bool ValuePossible(int columnIndex, TTPinVal value)
        {
            for (int rowNo = 0; rowNo < m_numRows; rowNo++)
            {
                if (m_rows[rowNo][columnIndex] == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks an input value that keeps both output values reachable. D qualifies if D appears
        /// at the input among available rows whose output can be driven low and also among those
        /// whose output can be driven high; U qualifies likewise. If exactly one qualifies it is
        /// written to val.Value; if both or neither qualify, it falls back to
        /// FindValueThatGuaranteesAsymOutput.
        /// </summary>
        internal bool FindNonRestrictingInputValue(int inputNodeIndex, int outputNodeIndex, TruthTableValue val)
        {
            // These collect rows that do not conflict: downConflictingRows holds available rows
            // whose output can be driven low, and upConflictingRows those whose output can be
            // driven high.
            var upConflictingRows = new List<int>();
            var downConflictingRows = new List<int>();
            for (int rowNo = 0; rowNo < m_numRows; rowNo++)
            {
                if (m_rowAvailable[rowNo])
                {
                    if (!m_driveLowConflictingRows[outputNodeIndex].Contains(rowNo))
                    {
                        downConflictingRows.Add(rowNo);
                    }

                    if (!m_driveHighConflictingRows[outputNodeIndex].Contains(rowNo))
                    {
                        upConflictingRows.Add(rowNo);
                    }
                }
            }

            bool hasUp = false;
            bool hasDown = false;
            foreach (var rowNo in downConflictingRows)
            {
                var inputVal = m_rows[rowNo][inputNodeIndex];
                if (inputVal == TTPinVal.U)
                {
                    hasUp = true;
                }
                else if (inputVal == TTPinVal.D)
                {
                    hasDown = true;
                }
                else if (inputVal == TTPinVal.X)
                {
                    // X counts as both U and D here.
                    hasUp = hasDown = true;
                }
            }

            bool hasUpConflict = false;
            bool hasDownConflict = false;
            foreach (var rowNo in upConflictingRows)
            {
                var inputVal = m_rows[rowNo][inputNodeIndex];
                if (inputVal == TTPinVal.U)
                {
                    hasUpConflict = true;
                }
                else if (inputVal == TTPinVal.D)
                {
                    hasDownConflict = true;
                }
                else if (inputVal == TTPinVal.X)
                {
                    hasDownConflict = hasUpConflict = true;
                }
            }

            // E.g. if the low-compatible rows have input D only and the high-compatible rows have
            // inputs D and U, then canDriveDown is true and canDriveUp false, so D is returned.
            bool canDriveDown = hasDown && hasDownConflict;
            bool canDriveUp = hasUp && hasUpConflict;
            if (canDriveDown && !canDriveUp)
            {
                val.Value = TTPinVal.D;
                return true;
            }
            else if (canDriveUp && !canDriveDown)
            {
                val.Value = TTPinVal.U;
                return true;
            }

            return FindValueThatGuaranteesAsymOutput(inputNodeIndex, outputNodeIndex, val);
        }

        /// <summary>
        /// Works only on asymmetric output nodes. It scans available rows, noting for input D and
        /// for input U whether the output is Z or not; X counts for both, and any other input value
        /// gives false. D is chosen when D occurs with both Z and non-Z outputs while U occurs with
        /// exactly one kind; U is then tested the same way.
        /// </summary>
        internal bool FindValueThatGuaranteesAsymOutput(int inputNodeIndex, int outputNodeIndex, TruthTableValue val)
        {
            if (!m_asymNodes[outputNodeIndex])
            {
                return false;
            }

            bool hasDown = false;
            bool hasOnlyInputNotDown = false;
            bool hasUp = false;
            bool hasOnlyInputNotUp = false;

            for (int i = 0; i < m_numRows; i++)
            {
                if (m_rowAvailable[i])
                {
                    var inputVal = m_rows[i][inputNodeIndex];
                    var outputVal = m_rows[i][outputNodeIndex];
                    if (inputVal == TTPinVal.D)
                    {
                        if (outputVal == TTPinVal.Z)
                        {
                            hasOnlyInputNotDown = true;
                        }
                        else
                        {
                            hasDown = true;
                        }
                    }
                    else if (inputVal == TTPinVal.U)
                    {
                        if (outputVal == TTPinVal.Z)
                        {
                            hasOnlyInputNotUp = true;
                        }
                        else
                        {
                            hasUp = true;
                        }
                    }
                    else if (inputVal == TTPinVal.X)
                    {
                        if (outputVal == TTPinVal.Z)
                        {
                            hasOnlyInputNotDown = true;
                            hasOnlyInputNotUp = true;
                        }
                        else
                        {
                            hasDown = true;
                            hasUp = true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // E.g. rows (D,Z), (D,DZ) and (U,Z) make hasDown, hasOnlyInputNotDown and
            // hasOnlyInputNotUp true and hasUp false, so the XOR holds and D is chosen.
            bool canDriveDown = hasDown && hasOnlyInputNotDown && (hasUp ^ hasOnlyInputNotUp);
            bool canDriveUp = hasUp && hasOnlyInputNotUp && (hasDown ^ hasOnlyInputNotDown);
            if (canDriveDown)
            {
                val.Value = TTPinVal.D;
                return true;
            }
            else if (canDriveUp)
            {
                val.Value = TTPinVal.U;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Marks a row unavailable and, if it was the default, moves the default to the next
        /// available row in ranking order, or to -1 when none remains. Expects an available row,
        /// since the count drops unconditionally.
        /// </summary>
        internal void DisableTruthTableRow(int index)
        {
            m_rowAvailable[index] = false;
            m_constrainedNumRows--;
            if (DefaultRowIndex == index)
            {
                DefaultRowIndex = PickNewBestScore();
            }
        }

        /// <summary>
        /// Returns the stored array itself, so changes made by the caller alter the table.
        /// </summary>
        public TTPinVal[] GetCachedRow(int index)
        {
            return m_rows[index];
        }


        /// <summary>
        /// Builds a four-level score for one row. Level 0 sums preference results on each pin: -1
        /// per conflicting preference or XJEase preference. A non-conflicting preference on a
        /// constant net that this block currently drives at that node adds +1 when the pin is UZ on
        /// an UP net or DZ on a DN net, and +1 more if the net has exactly one driver. Level 1
        /// counts Z pins. Level 2 adds +1 per non-output pin at U on a PositiveDrive net or at D on
        /// a NegativeDrive net, and -1 for the opposite pairs. Level 3 counts D pins.
        /// </summary>
        private HierarchicalScoreKeeper GenerateDefaultGoodnessScore(int rowNo)
        {
            var hsk = new HierarchicalScoreKeeper(4, rowNo);
            var row = m_rows[rowNo];
            int numz = 0;
            int numlow = 0;
            int constraintScore = 0;
            int constantnetScore = 0;
            int nodeIndex = 0;
            // nodeIndex advances with each pin, so it always equals the pin's column in the row.
            foreach (var pinVal in row)
            {
                if (pinVal == TTPinVal.Z) numz++;
                else if (pinVal == TTPinVal.D) numlow++;

                foreach (var c in m_preferences)
                {
                    var index = c.Node.NodeIndex;
                    if (index != nodeIndex) continue;

                    if (c.ConflictsWith(pinVal))
                    {
                        constraintScore--;
                    }
                    else if (c.Node.RelevantNet.IsConstantNet)
                    {
                        var net = c.Node.RelevantNet;
                        var netDriver = net.CurrentDriver;
                        if (netDriver != null &&
                            netDriver.IsBlock &&
                            netDriver.Block == m_rtLogicBlock &&
                            netDriver.Block.Nodes[index] == c.Node &&
                            ((net.ConstantValue == DriveValue.UP && pinVal == TTPinVal.UZ)
                                   || (net.ConstantValue == DriveValue.DN && pinVal == TTPinVal.DZ)))
                        {
                            constraintScore++;
                            if (net.NetDrivers.Count == 1)
                            {
                                constraintScore++;
                            }
                        }
                    }
                }

                foreach (var c in m_xjeasePreferences)
                {
                    var index = c.Node.NodeIndex;
                    if (index != nodeIndex) continue;

                    if (c.ConflictsWith(pinVal))
                    {
                        constraintScore--;
                    }
                }

                // Output constraints

                if (!pinVal.IsOutput())
                {
                    // A non-output pin is compared with the float value of the net on the block's
                    // node in the same column.
                    var netConstraint = m_rtLogicBlock.Nodes[nodeIndex].RelevantNet;
                    var floatVal = netConstraint.Float;
                    if ((pinVal == TTPinVal.U && floatVal == NetClasses.FloatValue.PositiveDrive) ||
                        (pinVal == TTPinVal.D && floatVal == NetClasses.FloatValue.NegativeDrive))
                    {
                        constantnetScore++;
                    }
                    else if ((pinVal == TTPinVal.U && floatVal == NetClasses.FloatValue.NegativeDrive) ||
                    (pinVal == TTPinVal.D && floatVal == NetClasses.FloatValue.PositiveDrive))
                    {
                        constantnetScore--;
                    }
                }

                nodeIndex++;
            }
            
            hsk.SetScore(0, constraintScore);
            hsk.SetScore(1, numz);
            hsk.SetScore(2, constantnetScore);
            hsk.SetScore(3, numlow); // low is good
            return hsk;
        }

        /// <summary>
        /// Ranks the rows according to score (lowest first) and returns the new best row, 
        /// which is the highest scoring available row.
        /// </summary>
        private int RankRowsByGoodnessAndFindNewBestRow()
        {
            // The comparer sets the order, and position 0 holds the row that PickNewBestScore
            // tries first. SortedList.Add throws if the comparer finds a new key equal to an
            // existing one.
            var sortedRows = new SortedList<HierarchicalScoreKeeper, int>(HierarchicalScoreReverseComparer.Instance);
            for (int i = 0; i < m_numRows; i++)
            {
                var hsk = GenerateDefaultGoodnessScore(i);
                sortedRows.Add(hsk, i);
            }

            int index = 0;
            foreach (var rowIndexPair in sortedRows)
            {
                // Writes both directions of the ranking, keeping the two arrays inverse to each
                // other.
                m_rankedRowIndices[index] = rowIndexPair.Value;
                m_rowRanks[rowIndexPair.Value] = index;
                index++;
            }

            return PickNewBestScore();
        }


        /// <summary>
        /// Scans rows in ranking order and returns the first available one, or -1 if every row is
        /// disabled.
        /// </summary>
        private int PickNewBestScore()
        {
            foreach (int index in m_rankedRowIndices)
            {
                if (m_rowAvailable[index])
                {
                    return index;
                }
            }

            return -1;
        }


        // Serialize/deserialize
        [ProtoBeforeSerialization]
        private void SerializeTableData()
        {
            // Flattens column-major: row i of pin j goes to i + j*numRows. E.g. with 3 rows and 2
            // pins, row 1 of pin 1 lands at 4; DeserializeTableData must use the same formula.
            m_serializedTable = new TTPinVal[m_numRows * m_numPins];
            for (int i = 0; i < m_numRows; i++)
            {
                for (int j = 0; j < m_numPins; j++)
                {
                    m_serializedTable[i + j * m_numRows] = m_rows[i][j];
                }
            }
        }

        [ProtoAfterDeserialization]
        private void DeserializeTableData()
        {
            // Runs after members are read, so m_numRows, m_numPins and m_serializedTable are
            // already set.
            m_rows = new TTPinVal[m_numRows][];
            for (int i = 0; i < m_numRows; i++)
            {
                m_rows[i] = new TTPinVal[m_numPins];
                for (int j = 0; j < m_numPins; j++)
                {
                    m_rows[i][j] = m_serializedTable[i + j * m_numRows];
                }
            }

            // Dropped so the flat copy is not kept alongside m_rows.
            m_serializedTable = null;
        }


        // does this table have at least one row in which both node1 and node2 are
        // outputs?
        internal bool CanNodesSimultaneouslyBeOutput(int node1, int node2)
        {
            // Checks every row, including disabled ones.
            foreach (var row in m_rows)
            {
                if (row[node1].IsOutput() && row[node2].IsOutput())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when the column holds nothing but Z, DZ and UZ, includes at least one Z, and
        /// includes DZ or UZ but not both. E.g. {Z, DZ, Z} gives true, while {Z, DZ, UZ} or {Z, Z}
        /// give false. All rows count, regardless of availability.
        /// </summary>
        private bool CalculateCachedAsymOutputNode(int p)
        {
            bool hasZ = false;
            bool hasDZ = false;
            bool hasUZ = false;
            foreach (var row in m_rows)
            {
                if (row[p] == TTPinVal.Z)
                {
                    hasZ = true;
                }
                else if (row[p] == TTPinVal.DZ)
                {
                    hasDZ = true;
                }
                else if (row[p] == TTPinVal.UZ)
                {
                    hasUZ = true;
                }
                else
                {
                    return false;
                }

                if (hasDZ && hasUZ)
                {
                    return false;
                }
            }

            if (!hasDZ && !hasUZ)
            {
                return false;
            }

            if (!hasZ)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Captures the parts that constraints and XJEase preferences change: row availability, the
        /// default row and those preferences.
        /// </summary>
        internal RTTruthTableDynamicState ExportState()
        {
            return new RTTruthTableDynamicState(m_rowAvailable, m_defaultRowIndex, m_xjeasePreferences);
        }

        /// <summary>
        /// Copies availability element by element into the existing array and recounts the
        /// available rows. m_defaultRowIndex is written directly rather than through the setter,
        /// which is why the dirty flag is raised explicitly.
        /// </summary>
        internal void RestoreState(RTTruthTableDynamicState state)
        {
            for (int k = 0; k < m_numRows; k++)
            {
                m_rowAvailable[k] = state.RowAvailable[k];
            }
            m_defaultRowIndex = state.DefaultRow;
            m_xjeasePreferences.Clear();
            m_xjeasePreferences.AddRange(state.XJEasePreferences);

            m_constrainedNumRows = m_rowAvailable.Count(avail => avail);
            IsDefaultIndexDirty = true;
        }
    }
}
