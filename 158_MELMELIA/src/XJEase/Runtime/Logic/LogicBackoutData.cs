using System;
using System.Collections.Generic;
using MELMELIA.Common.XJInteger;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime.Logic
{
    /// <summary>
    /// Contains all the information required to back out the current pin updates that were worked out for SET statements.
    /// Used so that all SET statements can be applied or fail atomically.
    /// </summary>
    internal class LogicBackoutData
    {
        // Committed is the data that has already returned successfully on a previous branch.
        // Uncommitted is the data for the current branch from the last time it returned.
        private readonly List<RTNet> m_outputsSeenCommitted = new List<RTNet>();
        private readonly List<RTNet> m_outputsSeenUncommitted = new List<RTNet>();
        private readonly List<OutputBlockCheckData> m_outputBlockCheckDataCommitted = new List<OutputBlockCheckData>();
        private readonly List<OutputBlockCheckData> m_outputBlockCheckDataUncommitted = new List<OutputBlockCheckData>();
        private readonly List<KeyValuePair<RTLogicBlock,RTLogicConstraint>> m_backoutConstraintsCommitted = new List<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
        private readonly List<KeyValuePair<RTLogicBlock, RTLogicConstraint>> m_backoutConstraintsUncommitted = new List<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
        private readonly Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> m_pinsToUpdateCommitted = new Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData>();
        private readonly Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> m_pinsToUpdateUncommitted = new Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData>();
        private readonly Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> m_pinsToDisableCommitted = new Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData>();
        private readonly Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> m_pinsToDisableUncommitted = new Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData>();
        
        public string ErrorMessage { get; set; }

        public IEnumerable<OutputBlockCheckData> CommittedOutputBlockData { get { return m_outputBlockCheckDataCommitted; } }
        public IEnumerable<KeyValuePair<RTLogicBlock,RTLogicConstraint>> CommittedBlockConstraints { get { return m_backoutConstraintsCommitted; } }
        public IEnumerable<KeyValuePair<RTLogicBlock, RTLogicConstraint>> UncommittedBlockConstraints { get { return m_backoutConstraintsUncommitted; } }
        public Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> CommittedPinsToUpdate { get { return m_pinsToUpdateCommitted; } }
        public Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> UncommittedPinsToUpdate { get { return m_pinsToUpdateUncommitted; } }
        public Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> CommittedPinsToDisable { get { return m_pinsToDisableCommitted; } }
           
        public void MarkOutputSeen(RTNet n)
        {
            m_outputsSeenUncommitted.Add(n);
        }

        /// <summary>
        /// Looks in both the committed and the uncommitted lists.
        /// </summary>
        public bool IsOutputSeen(RTNet n)
        {
            if (m_outputsSeenCommitted.Contains(n)) return true;
            if (m_outputsSeenUncommitted.Contains(n)) return true;
            return false;
        }

        public void SetOutputBlockCheckData(OutputBlockCheckData data)
        {
            m_outputBlockCheckDataUncommitted.Add(data);
        }

        public void AddBlockConstraint(RTLogicBlock logicBlock, RTLogicConstraint constraint)
        {
            m_backoutConstraintsUncommitted.Add(new KeyValuePair<RTLogicBlock,RTLogicConstraint>(logicBlock, constraint));
        }

        /// <summary>
        /// The first data recorded for a pin within a branch wins; later adds for the same pin are
        /// ignored.
        /// </summary>
        public void AddPinToUpdate(IActivePin pin, LogicPinWriteData data)
        {
            if (!m_pinsToUpdateUncommitted.ContainsKey(pin))
            {
                m_pinsToUpdateUncommitted.Add(pin, data);
            }
        }

        public void AddPinToDisable(IActivePin pin, LogicPinWriteData data)
        {
            if (!m_pinsToDisableUncommitted.ContainsKey(pin))
            {
                m_pinsToDisableUncommitted.Add(pin, data);
            }
        }

        /// <summary>
        /// Discards all the uncommitted data that at has been accumulated. Commits no new data added since the last commit.
        /// </summary>
        public void DiscardUncommittedData()
        {
            m_outputsSeenUncommitted.Clear();
            m_outputBlockCheckDataUncommitted.Clear();
            m_backoutConstraintsUncommitted.Clear();
            // Committed data is kept; only the current branch is rolled back.
            m_pinsToUpdateUncommitted.Clear();
            m_pinsToDisableUncommitted.Clear();
        }

        /// <summary>
        /// Commits all the data that has been accumulated since the last call to commit.
        /// </summary>
        public void CommitData()
        {
            m_outputsSeenCommitted.AddRange(m_outputsSeenUncommitted);
            m_outputsSeenUncommitted.Clear();

            m_outputBlockCheckDataCommitted.AddRange(m_outputBlockCheckDataUncommitted);
            m_outputBlockCheckDataUncommitted.Clear();

            m_backoutConstraintsCommitted.AddRange(m_backoutConstraintsUncommitted);
            m_backoutConstraintsUncommitted.Clear();

            // A pin that is already committed keeps its older data, so the earliest write for each
            // pin takes precedence.
            foreach (MELMELIA.Runtime.IActivePin p in m_pinsToUpdateUncommitted.Keys)
            {
                if (!m_pinsToUpdateCommitted.ContainsKey(p))
                {
                    m_pinsToUpdateCommitted.Add(p, m_pinsToUpdateUncommitted[p]);
                }
            }

            m_pinsToUpdateUncommitted.Clear();

            foreach (MELMELIA.Runtime.IActivePin p in m_pinsToDisableUncommitted.Keys)
            {
                if (!m_pinsToDisableCommitted.ContainsKey(p))
                {
                    m_pinsToDisableCommitted.Add(p, m_pinsToDisableUncommitted[p]);
                }
            }

            m_pinsToDisableUncommitted.Clear();
        }

        /// <summary>
        /// Merges another set of LogicBackoutData into this one.
        /// </summary>
        /// <param name="otherData">The LogicBackoutData to merge in with the collection we're collecting on.</param>
        public void Merge(LogicBackoutData otherData)
        {
            this.m_outputsSeenCommitted.AddRange(otherData.m_outputsSeenCommitted);
            this.m_outputsSeenUncommitted.AddRange(otherData.m_outputsSeenUncommitted);

            this.m_outputBlockCheckDataCommitted.AddRange(otherData.m_outputBlockCheckDataCommitted);
            this.m_outputBlockCheckDataUncommitted.AddRange(otherData.m_outputBlockCheckDataUncommitted);

            this.m_backoutConstraintsCommitted.AddRange(otherData.m_backoutConstraintsCommitted);
            this.m_backoutConstraintsUncommitted.AddRange(otherData.m_backoutConstraintsUncommitted);

            MergeDictionaries(m_pinsToUpdateCommitted, otherData.m_pinsToUpdateCommitted);
            MergeDictionaries(m_pinsToUpdateUncommitted, otherData.m_pinsToUpdateUncommitted);
            MergeDictionaries(m_pinsToDisableCommitted, otherData.m_pinsToDisableCommitted);
            MergeDictionaries(m_pinsToDisableUncommitted, otherData.m_pinsToDisableUncommitted);

            // The first error message found is kept.
            if (this.ErrorMessage == null) this.ErrorMessage = otherData.ErrorMessage;
        }

        /// <summary>
        /// Merge the entries from the second dictionary into the current one (without overwriting current ones).
        /// </summary>
        /// <param name="current">The dictionary to merge into.</param>
        /// <param name="toMerge">The dictionary to merge from.</param>
        private static void MergeDictionaries(Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> current, Dictionary<MELMELIA.Runtime.IActivePin, LogicPinWriteData> toMerge)
        {
            foreach (var newPair in toMerge)
            {
                if (!current.ContainsKey(newPair.Key))
                {
                    current.Add(newPair.Key, newPair.Value);
                }
            }
        }
    }
}
