using System.Collections.Generic;

namespace MELMELIA.FileDebug
{
    /// <summary>
    /// The test groups and functions a runner session ran, with their loop counts and the conditions
    /// forced, so that the same queue can be played back.
    /// </summary>
    public class RecordedRunnerSession
    {
        private readonly List<(string conditionName, bool result)> m_forcedConditions = new List<(string, bool)>();

        public RecordedRunnerSession(IEnumerable<RecordedRunnerGroup> groups)
        {
            Groups = new List<RecordedRunnerGroup>(groups);
        }

        public IReadOnlyList<RecordedRunnerGroup> Groups { get; }

        /// <summary>Whether the whole test list ran in a loop.</summary>
        public bool InfiniteLoop { get; set; }

        public IEnumerable<(string conditionName, bool result)> ForcedConditions => m_forcedConditions;

        public void AddForcedCondition(string conditionName, bool result)
        {
            m_forcedConditions.Add((conditionName, result));
        }
    }

    /// <summary>A recorded test group: its name, its index in the test list and how often it ran.</summary>
    public class RecordedRunnerGroup
    {
        private readonly List<RecordedRunnerFunction> m_functions = new List<RecordedRunnerFunction>();

        public RecordedRunnerGroup(string name, int groupIndex)
        {
            Name = name;
            GroupIndex = groupIndex;
        }

        public string Name { get; }
        public int GroupIndex { get; }
        public bool InfiniteLoop { get; set; }
        public int LoopCount { get; set; }
        public IEnumerable<RecordedRunnerFunction> Functions => m_functions;

        public void AddFunction(RecordedRunnerFunction function)
        {
            m_functions.Add(function);
        }
    }

    /// <summary>A recorded test function: its name, its index in its group and how often it ran.</summary>
    public class RecordedRunnerFunction
    {
        public RecordedRunnerFunction(string name, int functionIndex)
        {
            Name = name;
            FunctionIndex = functionIndex;
        }

        public string Name { get; }
        public int FunctionIndex { get; }
        public bool InfiniteLoop { get; set; }
        public int LoopCount { get; set; }
    }
}
