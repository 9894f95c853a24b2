/*
 * Expands a RunTestList into a lazily produced sequence of functions to run. It honours group and
 * function loop counts and an optional endless loop over the whole list, and tags each item with
 * LoopState flags. It also converts to and from a RecordedRunnerSession: ToRecordingData captures
 * the selected groups and functions with their loop settings and forced condition results, and
 * FromPlaybackData rebuilds a queue from such a recording after checking indexes and names.
 */
using System.Collections;
using System.Collections.Generic;
using MELMELIA.FileDebug;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    public class TestQueue : IEnumerable<TestQueueItem>
    {
        private readonly RunTestList m_runTestList;
        private readonly bool m_loopTestList;

        public TestQueue(RunTestList runTestList, bool loopTestList = false)
        {
            m_runTestList = runTestList;
            m_loopTestList = loopTestList;
        }

        internal TestQueue(IEnumerable<RunGroup> testGroups, bool loopTestList = false)
            : this(CreateRunTestList(testGroups), loopTestList)
        {
        }

        private static RunTestList CreateRunTestList(IEnumerable<RunGroup> groups)
        {
            var list = new RunTestList();
            foreach (var group in groups)
                list.Add(group);
            return list;
        }

        /// <summary>
        /// Flags from outer levels accumulate in loopState, travel only with the next yielded item
        /// and are then reset to None. For example, in a looped group with functions A and B, A
        /// carries GroupNextLoop on every group pass, while B carries no flag unless B is itself
        /// looped.
        /// </summary>
        public IEnumerator<TestQueueItem> GetEnumerator()
        {
            LoopState loopState = LoopState.None;
            // The body runs at least once. With m_loopTestList set the sequence never ends, so the
            // consumer has to stop enumerating.
            do
            {
                if (m_loopTestList)
                    loopState = LoopState.TestListNextLoop;

                foreach (var group in m_runTestList)
                {
                    int groupLoopCount = 1;
                    // A Loops value of 0 without LoopContinuously skips the group entirely, and
                    // the function loop below follows the same rule.
                    while (groupLoopCount <= group.Loops || group.LoopContinuously)
                    {
                        if (group.IsLooped)
                            loopState |= LoopState.GroupNextLoop;

                        // Written onto the group and function objects themselves, so they show the
                        // index of the item most recently yielded, counting from 1.
                        group.CurrentLoopIndex = groupLoopCount;

                        foreach (var function in group.RunFunctions)
                        {
                            for (int functionLoopCount = 1; functionLoopCount <= function.Loops || function.LoopContinuously; functionLoopCount++)
                            {
                                if (function.IsLooped)
                                    loopState |= LoopState.FunctionNextLoop;

                                function.CurrentLoopIndex = functionLoopCount;
                                yield return (function, loopState);
                                loopState = LoopState.None;
                            }
                        }
                        ++groupLoopCount;
                    }
                }
            } while (m_loopTestList);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }


        /// <summary>
        /// Builds a new RunTestList from runTestList and zeroes every Loops value, so an entry
        /// absent from the recording is not run unless LoopContinuously is already set. Recorded
        /// entries then get their loop settings back. An index out of range or a name that differs
        /// throws PlaybackException.
        /// </summary>
        public static TestQueue FromPlaybackData(RunTestList runTestList, RecordedRunnerSession session)
        {
            var newList = new RunTestList(runTestList);

            foreach (var group in newList)
            {
                group.Loops = 0;
                foreach (var function in group.RunFunctions)
                    function.Loops = 0;
            }

            foreach (var groupRecorded in session.Groups)
            {
                if (groupRecorded.GroupIndex < 0 || groupRecorded.GroupIndex >= newList.Count)
                    throw new PlaybackException($"Invalid recorded test group index: {groupRecorded.GroupIndex}");

                var group = newList[groupRecorded.GroupIndex];
                if (group.Name != groupRecorded.Name)
                    throw new PlaybackException("Mismatching recorded test group name: recorded is '" + groupRecorded.Name + "', expected is '" + group.Name + "'");
                if (groupRecorded.InfiniteLoop)
                    group.LoopContinuously = true;
                else
                    group.Loops = (uint)groupRecorded.LoopCount;

                foreach (var functionRecorded in groupRecorded.Functions)
                {
                    if (functionRecorded.FunctionIndex < 0 || functionRecorded.FunctionIndex >= group.RunFunctions.Count)
                        throw new PlaybackException($"Invalid recorded test group index: {functionRecorded.FunctionIndex}");
                    var function = group.RunFunctions[functionRecorded.FunctionIndex];
                    if (function.Name != functionRecorded.Name)
                        throw new PlaybackException("Mismatching recorded function name: recorded is '" + functionRecorded.Name + "', expected is '" + function.Name + "'");
                    if (functionRecorded.InfiniteLoop)
                        function.LoopContinuously = true;
                    else
                        function.Loops = (uint)functionRecorded.LoopCount;
                }
            }

            // The resulting queue loops over the whole list only if the recorded session did.
            ApplyForcedConditionResults(newList, session);

            return new TestQueue(newList, session.InfiniteLoop);
        }

        private static void ApplyForcedConditionResults(RunTestList runTestList, RecordedRunnerSession session)
        {
            // When RunnerTestList is null, forced conditions are left untouched.
            if (runTestList.RunnerTestList == null)
                return;

            // First clear any existing forced conditions
            foreach (var conditionName in runTestList.ConditionNames)
                runTestList.SetConditionForcedResult(conditionName, null);

            // Now apply the forced conditions from the recorded session
            foreach (var (conditionName, result) in session.ForcedConditions)
                runTestList.SetConditionForcedResult(conditionName, result);
        }

        /// <summary>
        /// Skipped groups and functions are left out, but the recorded indexes keep their original
        /// positions. For example, with group 0 unselected, the next group is recorded as index 1,
        /// which FromPlaybackData uses to find it again.
        /// </summary>
        public RecordedRunnerSession ToRecordingData()
        {
            var recordedGroups = new List<RecordedRunnerGroup>();

            // Incremented before the selection check so that skipped entries still use up an
            // index.
            int groupIndex = -1;
            foreach (var group in m_runTestList)
            {
                groupIndex++;

                if (!group.IsSelectedToRun)
                    continue;

                var recordedGroup = new RecordedRunnerGroup(group.Name, groupIndex);
                if (group.LoopContinuously)
                    recordedGroup.InfiniteLoop = true;
                else
                    recordedGroup.LoopCount = (int)group.Loops;

                int functionIndex = -1;
                foreach (var function in group.RunFunctions)
                {
                    functionIndex++;
                    if (!function.IsSelectedToRun)
                        continue;

                    var recordedFunction = new RecordedRunnerFunction(function.Name, functionIndex);
                    if (function.LoopContinuously)
                        recordedFunction.InfiniteLoop = true;
                    else
                        recordedFunction.LoopCount = (int)function.Loops;

                    recordedGroup.AddFunction(recordedFunction);
                }
                recordedGroups.Add(recordedGroup);
            }

            var result = new RecordedRunnerSession(recordedGroups);
            AddConditions(result);
            return result;
        }

        /// <summary>
        /// Only forced results are stored. Unforced conditions are omitted, and playback clears
        /// them back to unforced before applying the recorded ones.
        /// </summary>
        private void AddConditions(RecordedRunnerSession session)
        {
            if (m_runTestList.RunnerTestList == null)
                return;

            foreach (var conditionName in m_runTestList.ConditionNames)
            {
                var forced = GetConditionForcedResult(conditionName);
                if (forced.HasValue)
                    session.AddForcedCondition(conditionName, forced.Value);
            }
        }

        public bool? GetConditionForcedResult(string conditionName) => m_runTestList.GetConditionForcedResult(conditionName);
    }
}
