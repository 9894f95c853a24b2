/*
 * Mirrors a runner TestList as RunGroup and RunFunction wrappers that hold per-run overrides (loop
 * counts, continuous looping, expansion), plus one RunCondition per condition name. UpdateCore
 * rebuilds the wrappers from a TestList, optionally reshaped by the current variant modifier, and
 * carries overrides over from the previous wrappers by Equals. CopyOverridesFrom does the same
 * from another list, matching by name. The mutators find wrappers through GetGroup and
 * GetFunction, which throw if the list is out of step with the runner list. They clear
 * FunctionToCapture when a change touches the captured function, and every assignment to
 * FunctionToCapture raises FunctionToCaptureChanged.
 */
using MELMELIA.ProjectClasses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.DI;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    [Lifetime(Lifetime.MultipleInstance, MinimumLifetimeScope = LifetimeScope.Runtime)]
    public class RunTestList : IEnumerable<RunGroup>
    {
        /// <summary>
        /// Replaced with a new list by Reset and UpdateCore rather than cleared, so UpdateCore can
        /// still read the previous wrappers while it builds the new ones.
        /// </summary>
        List<RunGroup> m_testList;
        RunFunction m_functionToCapture;
        /// <summary>
        /// One entry per distinct condition name referenced by a group or function of the current
        /// list; the condition accessors below throw for any other name.
        /// </summary>
        readonly Dictionary<string, RunCondition> m_conditions = new Dictionary<string, RunCondition>();
        /// <summary>
        /// Survives Update calls, because UpdateCore replaces it only when it is given a non-null
        /// modifier.
        /// </summary>
        VariantRunnerGroupModifier m_currentModifier;

        internal TestList RunnerTestList { get; private set; }
        internal IEnumerable<string> ConditionNames => m_conditions.Keys;

        public event EventHandler FunctionToCaptureChanged;

        public string VariantName => m_currentModifier?.VariantName;
        public RunFunction FunctionToCapture
        {
            get { return m_functionToCapture; }
            // Raises FunctionToCaptureChanged on every assignment, including assigning null when
            // it is already null.
            private set
            {
                m_functionToCapture = value;
                FunctionToCaptureChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public RunGroup this[int index] => m_testList[index];

        public int Count => m_testList.Count;

        public bool HasItemsToRun => this.Any(runTest => runTest.IsSelectedToRun);

        /// <summary>
        /// A group or function counts as looping when it loops continuously or has more than 10
        /// loops: Loops = 11 gives true, and Loops = 10 alone gives false.
        /// </summary>
        public bool Looping => this.Any(i => i.LoopContinuously || i.Loops > 10 || i.RunFunctions.Any(f => f.LoopContinuously || f.Loops > 10));

        /// <summary>
        /// RunnerTestList stays null here until Update or Reset is given a list.
        /// </summary>
        public RunTestList()
        {
            m_testList = new List<RunGroup>();
        }

        public RunTestList(TestList testList)
        {
            Reset(testList);
        }

        /// <summary>
        /// The variant modifier is copied before Reset so the rebuild applies the same variant.
        /// Only the structure is rebuilt from the other list's TestList; its overrides are not
        /// copied.
        /// </summary>
        public RunTestList(RunTestList other)
        {
            m_currentModifier = other.m_currentModifier;
            Reset(other.RunnerTestList);
        }

        /// <summary>
        /// Drops all wrappers, conditions and the capture before rebuilding, so no override is
        /// carried over. A null argument rebuilds from the current RunnerTestList.
        /// </summary>
        public void Reset(TestList testList = null)
        {
            m_testList = new List<RunGroup>();
            m_conditions.Clear();
            FunctionToCapture = null;
            Update(testList ?? RunnerTestList);
        }

        /// <summary>
        /// Matches groups and functions by name rather than by Equals, so overrides can move
        /// between lists built from different TestList instances. Groups and functions with no
        /// namesake keep their own state.
        /// </summary>
        public void CopyOverridesFrom(RunTestList runTestList)
        {
            if (runTestList.FunctionToCapture == null)
            {
                FunctionToCapture = null;
            }
            else
            {
                // Takes the first function with the same name in any group, or null when none
                // matches.
                var function = m_testList.SelectMany(f => f).FirstOrDefault(f => f.Function.Name == runTestList.FunctionToCapture.Name);
                FunctionToCapture = function;
            }

            foreach (var group in m_testList)
            {
                var runTestGroup = runTestList.FirstOrDefault(g => g.Name == group.Name);
                if(runTestGroup != null)
                {
                    CopyOverriddenState(runTestGroup, group);

                    // Condition state is copied only when both groups reference the same condition
                    // name and that name exists in both lists' condition tables.
                    if (group.Group.ConditionName == runTestGroup.Group.ConditionName)
                    {
                        CopyConditionStateFromOtherList(runTestList, group.Group.ConditionName);
                    }

                    foreach (var function in group)
                    {
                        RunFunction otherFunc = runTestGroup.RunFunctions.FirstOrDefault(f => f.Name.Equals(function.Name));
                        if (otherFunc != null)
                        {
                            CopyOverriddenState(otherFunc, function);

                            if (otherFunc.Function.ConditionName == function.Function.ConditionName)
                            {
                                CopyConditionStateFromOtherList(runTestList, function.Function.ConditionName);
                            }
                        }
                        else if (runTestGroup.LoopsOverridden && runTestGroup.Loops == 0)
                        {
                            function.Loops = 0;
                        }
                    }

                    CheckGroupFunctionConsistency(group);
                }
            }
        }

        /// <summary>
        /// Does nothing for an empty name, or when either list lacks the condition.
        /// </summary>
        private void CopyConditionStateFromOtherList(RunTestList fromList, string conditionName)
        {
            if (string.IsNullOrEmpty(conditionName))
            {
                return;
            }

            if (m_conditions.TryGetValue(conditionName, out RunCondition condition) &&
                fromList.m_conditions.TryGetValue(conditionName, out RunCondition fromCondition))
            {
                CopyOverriddenState(fromCondition, condition);
            }
        }

        public void UpdateForVariant(VariantRunnerGroupModifier variantModifer)
        {
            UpdateCore(RunnerTestList, variantModifer);
        }

        public void Update(TestList testList)
        {
            UpdateCore(testList, null);
        }

        /// <summary>
        /// Builds fresh wrappers for each group and function, then copies overrides from the old
        /// wrapper whose source equals the unmodified group or function. Finally it re-resolves
        /// FunctionToCapture against the new wrappers.
        /// </summary>
        void UpdateCore(TestList testList, VariantRunnerGroupModifier modifier)
        {
            // A null modifier keeps the previous variant, so a plain Update reapplies the last
            // selected variant.
            m_currentModifier = modifier ?? m_currentModifier;
            var oldTestList = m_testList;
            m_testList = new List<RunGroup>();
            // Snapshot taken before clearing, so AddCondition can copy expansion and forced
            // results into the rebuilt conditions.
            var oldConditions = new Dictionary<string, RunCondition>(m_conditions);
            m_conditions.Clear();
            RunnerTestList = testList;

            // Returning here skips the capture re-resolution at the end, so FunctionToCapture
            // keeps its previous value.
            if (RunnerTestList.Count == 0)
            {
                // Nothing to do
                return;
            }

            foreach (var group in RunnerTestList)
            {
                // The modifier may return RunnerTestGroup.Null to drop the group for this variant;
                // a null result falls back to the unmodified group.
                var currentGroup = m_currentModifier?.ModifyForCurrentVariant(group) ?? group;
                if (!ReferenceEquals(currentGroup, RunnerTestGroup.Null))
                {
                    var runGroup = new RunGroup(currentGroup);

                    var oldGroup = oldTestList.Find(g => g.Group.Equals(group));

                    if (oldGroup != null)
                    {
                        CopyOverriddenState(oldGroup, runGroup);
                        // Removing the matched wrapper means each old wrapper supplies state to at
                        // most one new group, even when several groups compare equal.
                        oldTestList.Remove(oldGroup);
                    }

                    AddCondition(testList, oldConditions, group.ConditionName);

                    // Functions and condition names are read from the unmodified source group,
                    // while the RunGroup wraps the modified one.
                    foreach (var function in group.Functions)
                    {
                        RunFunction runFunction = new RunFunction(runGroup, function);
                        if (oldGroup != null)
                        {
                            var oldFunction = oldGroup.RunFunctions.FirstOrDefault(f => f.Function.Equals(function));
                            if (oldFunction != null)
                            {
                                CopyOverriddenState(oldFunction, runFunction);
                                // Removed so that a second equal function in the same group picks
                                // up a different old wrapper, or none.
                                oldGroup.Remove(oldFunction);
                            }
                            else if (oldGroup.LoopsOverridden && oldGroup.Loops == 0)
                            {
                                runFunction.Loops = 0;
                            }
                        }
                        AddCondition(testList, oldConditions, function.ConditionName);

                        runGroup.Add(runFunction);
                    }

                    CheckGroupFunctionConsistency(runGroup);

                    Add(runGroup);
                }
            }

            // Lazy query, so it is evaluated against the rebuilt m_testList at both uses below.
            var allFunctions = m_testList.SelectMany(g => g.RunFunctions);

            if (FunctionToCapture != null && !allFunctions.Contains(FunctionToCapture))
            {
                // If the captured wrapper was replaced, the capture moves to the new wrapper with
                // the same name. If there is none, it becomes null, and either way the change
                // event fires.
                FunctionToCapture = allFunctions.FirstOrDefault(rf => rf.Name == FunctionToCapture.Name);
            }
        }

        /// <summary>
        /// Only overridden values are copied. LoopContinuously is only ever set to true, because
        /// the target is freshly built or already holds its own state.
        /// </summary>
        private static void CopyOverriddenState(RunGroup from, RunGroup to)
        {
            if (from.LoopsOverridden)
            {
                to.Loops = from.Loops;
            }

            if (from.LoopContinuously)
            {
                to.LoopContinuously = true;
            }

            if (from.IsExpandedOverridden)
            {
                to.IsExpanded = from.IsExpanded;
            }
        }

        private static void CopyOverriddenState(RunFunction from, RunFunction to)
        {
            if (from.LoopsOverridden)
            {
                to.Loops = from.Loops;
            }

            if (from.LoopContinuously)
            {
                to.LoopContinuously = true;
            }
        }

        private static void CopyOverriddenState(RunCondition from, RunCondition to)
        {
            if (from.IsExpandedOverridden)
            {
                to.Expanded = from.Expanded;
            }

            // A forced result is copied only when one is set; otherwise the target keeps its own.
            if (from.IsForcedResult)
            {
                to.SetForcedResult(from.GetForcedResult);
            }
        }

        /// <summary>
        /// Fixes combinations that the user cannot tell apart from "group and all functions
        /// selected". In both branches the group's loop override is cleared. The functions'
        /// overrides are cleared only when the group's resulting default loop count agrees with the
        /// branch: above 0 in the first, 0 in the second.
        /// </summary>
        private static void CheckGroupFunctionConsistency(RunGroup runGroup)
        {
            if (runGroup.IsSelectedToRun && runGroup.RunFunctions.All(f => !f.IsSelectedToRun))
            {
                // Runner test group selected to run, but none of its functions 
                // are selected to run, so treat group as all selected as user
                // cannot distinguish the states
                runGroup.ClearLoopsOverride();
                if (runGroup.Loops > 0)
                {
                    runGroup.RunFunctions.ForEach(f => f.ClearLoopsOverride());
                }
            }
            else if (!runGroup.IsSelectedToRun && runGroup.RunFunctions.Any(f => f.IsSelectedToRun))
            {
                // Runner test group not selected to run, but at least one of
                // its functions is selected to run so treat group as all
                // selected as user cannot distinguish the states
                runGroup.ClearLoopsOverride();
                if (runGroup.Loops == 0)
                {
                    runGroup.RunFunctions.ForEach(f => f.ClearLoopsOverride());
                }
            }
        }

        /// <summary>
        /// Reads the condition from testList.Conditions and skips it when it is null or already
        /// added, so a name shared by several groups or functions yields a single RunCondition.
        /// Expansion starts from the inverse of IsCollapsed, and old overrides are then applied on
        /// top.
        /// </summary>
        private void AddCondition(TestList testList, Dictionary<string, RunCondition> oldConditions, string conditionName)
        {
            if (string.IsNullOrEmpty(conditionName))
            {
                return;
            }

            var condition = testList.Conditions[conditionName];
            if (condition != null && !m_conditions.ContainsKey(condition.Name))
            {
                var newCondition = new RunCondition(!condition.IsCollapsed);
                if (oldConditions.ContainsKey(condition.Name))
                {
                    var oldCondition = oldConditions[condition.Name];
                    CopyOverriddenState(oldCondition, newCondition);

                }
                m_conditions.Add(condition.Name, newCondition);
            }
        }

        public void Add(RunGroup item)
        {
            // Index records the group's position in m_testList at the time it is added.
            item.Index = m_testList.Count;
            m_testList.Add(item);
        }

        /// <summary>
        /// Turns on continuous looping for a whole group. If the group was deselected (Loops 0),
        /// each function is first given one loop so the group has something to run.
        /// </summary>
        public void LoopContinuously(RunnerTestGroup group)
        {
            var runGroup = GetGroup(group);

            foreach (RunFunction function in runGroup)
            {
                if (runGroup.Loops == 0)
                {
                    function.Loops = 1;
                }

                if (!function.LoopContinuously)
                {
                    // Runs the Loops setter with an unchanged value for functions that are not
                    // already looping continuously.
                    function.Loops = function.Loops;
                }
            }

            runGroup.LoopContinuously = true;

            // Any change to a group's looping cancels a capture inside that group.
            if (runGroup.RunFunctions.Contains(FunctionToCapture))
            {
                FunctionToCapture = null;
            }
        }

        public void LoopContinuously(RunnerTestFunction function, RunnerTestGroup group)
        {
            var runFunction = GetFunction(function, group);
            var runGroup = GetGroup(group);

            if (runFunction.Equals(FunctionToCapture))
            {
                FunctionToCapture = null;
            }

            runFunction.LoopContinuously = true;
            // Setting group loops to 1 makes sure the group is selected, so its continuously
            // looping function can run.
            runGroup.Loops = 1;
        }

        /// <summary>
        /// For example, with group Loops 0 and times 3, each function gets Loops 1 and the group
        /// gets Loops 3. With times 0, every function and the group get Loops 0.
        /// </summary>
        public void LoopMultipleTimes(RunnerTestGroup group, uint times)
        {
            var runGroup = GetGroup(group);

            foreach (var function in runGroup.RunFunctions)
            {
                if (times == 0)
                {
                    function.Loops = 0;
                }
                else if (runGroup.Loops == 0)
                {
                    function.Loops = 1;
                }
                else if (!function.LoopContinuously)
                {
                    function.Loops = function.Loops;
                }
            }

            runGroup.Loops = times;

            if (runGroup.RunFunctions.Contains(FunctionToCapture))
            {
                FunctionToCapture = null;
            }
        }

        /// <summary>
        /// Selects or deselects the group and every function in it by setting each loop count to 1
        /// or 0.
        /// </summary>
        public void SelectAllTests(RunnerTestGroup group, bool isSelected)
        {
            var runGroup = GetGroup(group);
            runGroup.Loops = isSelected ? (uint)1 : 0;

            foreach (RunFunction function in runGroup.RunFunctions)
            {
                function.Loops = isSelected ? (uint)1 : 0;
            }

            if (runGroup.RunFunctions.Contains(FunctionToCapture))
            {
                FunctionToCapture = null;
            }
        }

        /// <summary>
        /// For example, with group Loops 0 and times 2, the function gets 2 and the group is raised
        /// to 1. Setting the last nonzero function to 0 brings the group back to 0.
        /// </summary>
        public void LoopMultipleTimes(RunnerTestFunction function, RunnerTestGroup group, uint times)
        {
            var runFunction = GetFunction(function, group);
            var runGroup = GetGroup(group);

            if (runFunction.Equals(FunctionToCapture))
            {
                FunctionToCapture = null;
            }

            runFunction.Loops = times;
            if (runGroup.Loops == 0 && times > 0)
            {
                runGroup.Loops = 1;
            }

            if (runGroup.All(f => f.Loops == 0))
            {
                runGroup.Loops = 0;
            }
        }

        /// <summary>
        /// Clears the loop override of the previously captured function, then gives the new
        /// function and its parent group one loop each before assigning the capture, which raises
        /// the change event.
        /// </summary>
        public void Capture(RunnerTestFunction function, RunnerTestGroup group)
        {
            var runFunction = GetFunction(function, group);
            var currentCapture = FunctionToCapture;
            currentCapture?.ClearLoopsOverride();
            runFunction.Loops = 1;
            runFunction.Parent.Loops = 1;
            FunctionToCapture = runFunction;
        }

        public void SetExpanded(RunnerTestGroup group, bool expanded)
        {
            var runGroup = GetGroup(group);
            runGroup.IsExpanded = expanded;
        }

        /// <summary>
        /// These condition accessors throw ArgumentException for any name the current list does not
        /// reference.
        /// </summary>
        public void SetConditionExpanded(string condition, bool expanded)
        {
            if (m_conditions.TryGetValue(condition, out RunCondition cond))
            {
                cond.Expanded = expanded;
            }
            else
            {
                throw new ArgumentException("Unrecognised condition '" + condition + "'");
            }
        }

        public bool IsConditionExpanded(string condition)
        {
            if (m_conditions.TryGetValue(condition, out RunCondition cond))
            {
                return cond.Expanded;
            }

            throw new ArgumentException("Unrecognised condition '" + condition + "'");
        }

        public void SetConditionForcedResult(string condition, bool? forcedResult)
        {
            if (m_conditions.TryGetValue(condition, out RunCondition cond))
            {
                cond.SetForcedResult(forcedResult);
            }
            else
            {
                throw new ArgumentException("Unrecognised condition '" + condition + "'");
            }
        }

        public bool? GetConditionForcedResult(string condition)
        {
            if (m_conditions.TryGetValue(condition, out RunCondition cond))
            {
                // Returns null when no result is forced, so callers can tell "not forced" from a
                // forced false.
                return cond.IsForcedResult ? cond.GetForcedResult : (bool?)null;
            }

            throw new ArgumentException("Unrecognised condition '" + condition + "'");
        }

        /// <summary>
        /// Finds the group by RunGroup.Name and the function by Function.Name, taking the first
        /// match each time, and throws when either is missing.
        /// </summary>
        public RunFunction GetFunction(RunnerTestFunction function, RunnerTestGroup group)
        {
            var runGroup = this.FirstOrDefault(g => g.Name == group.Name);

            if (runGroup != null)
            {
                var runFunction = runGroup.RunFunctions.FirstOrDefault(f => f.Function.Name == function.Name);
                if (runFunction != null)
                {
                    return runFunction;
                }
            }
            throw new InvalidOperationException("Run test list desynchronised with runner setup test list");
        }

        public RunGroup GetGroup(RunnerTestGroup rtg)
        {
            // Matches on the wrapped group's name, whereas GetFunction compares RunGroup.Name.
            var rg = this.FirstOrDefault(g => g.Group.Name == rtg.Name);
            if (rg != null)
            {
                return rg;
            }

            throw new InvalidOperationException("Run test list desynchronised with runner setup test list");
        }

        #region IEnumerable<RunTest> Members

        public IEnumerator<RunGroup> GetEnumerator()
        {
            return m_testList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        
    }
}
