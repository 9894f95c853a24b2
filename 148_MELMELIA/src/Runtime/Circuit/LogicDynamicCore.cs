/*
 * Holds a snapshot of a truth table's dynamic state: its constraint lists, per-node pin values and
 * current row, plus an RTTruthTableDynamicState with row availability, default row and
 * preferences. Every field is readonly and set once in a constructor.
 */
namespace MELMELIA.Runtime.Circuit
{
    using System.Collections.Generic;

    using MELMELIA.Common;

    /// <summary>
    /// Manage the use of a truth table to simulate pin states.
    /// </summary>
    internal class LogicDynamicCore
    {
        internal readonly RTTruthTableDynamicState StoredTruthTableData;
        internal readonly List<RTLogicConstraint> Constraints;
        internal readonly List<RTLogicConstraint> ClearedReadConstraints;
        internal readonly Dictionary<RTLogicConstraint, List<RTLogicConstraint>> ClearedWriteWhilstReadConstraints;
        internal readonly TTPinVal[] CurrentNodeStates;
        internal readonly int CurrentRowNo;

        /// <summary>
        /// Initialise all members to data stored within the truth table itself.
        /// </summary>
        public LogicDynamicCore(RTTruthTableDynamicState ttData, List<RTLogicConstraint> general, List<RTLogicConstraint> clearedRead, List<RTLogicConstraint> clearedWriteWhilstRead, TTPinVal[] nodeStates, int rowNo)
        {
            StoredTruthTableData = ttData;
            // The general and cleared-read lists and the node state array are stored by reference,
            // so later changes by the caller show through this snapshot.
            Constraints = general;
            ClearedReadConstraints = clearedRead;
            // This map is rebuilt instead: each constraint maps to a new copy of its
            // SwappedOutConstraints, so later swaps don't alter the snapshot. A constraint listed
            // twice makes Add throw ArgumentException.
            ClearedWriteWhilstReadConstraints = new Dictionary<RTLogicConstraint, List<RTLogicConstraint>>();
            foreach (RTLogicConstraint constraint in clearedWriteWhilstRead)
            {
                List<RTLogicConstraint> clone = new List<RTLogicConstraint>( constraint.SwappedOutConstraints );
                ClearedWriteWhilstReadConstraints.Add(constraint, clone);
            }
            CurrentNodeStates = nodeStates;
            CurrentRowNo = rowNo;
        }

        internal struct RTTruthTableDynamicState
        {
            internal readonly bool[] RowAvailable;
            internal readonly int DefaultRow;
            internal readonly List<RTLogicConstraint> XJEasePreferences;

            public RTTruthTableDynamicState(bool[] availableRows, int currentDefaultRowIndex, List<RTLogicConstraint> preferences)
            {
                // Row availability is copied element by element and the preferences into a new
                // list, so later changes to the caller's array or list don't reach the snapshot;
                // the constraint objects themselves stay shared.
                RowAvailable = new bool[availableRows.Length];
                for (int i = 0; i < availableRows.Length; i++)
                {
                    RowAvailable[i] = availableRows[i];
                }

                DefaultRow = currentDefaultRowIndex;
                XJEasePreferences = new List<RTLogicConstraint>(preferences);
            }
        }
    }
}
