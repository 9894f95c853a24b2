using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.XJEase {
    /// <summary>
    /// Classes to disambiguate references to test functions and test groups in the IDE.
    /// </summary>
    [ProtoContract]
    internal class FlattenedTestList {
        /// <summary>
        /// Protobuf field 1; renumbering it breaks data that has already been serialised.
        /// </summary>
        [ProtoMember(1)]
        private readonly List<FlattenedTestFunction> m_functions = new List<FlattenedTestFunction>();

        public FlattenedTestList() { }

        public FlattenedTestList(IEnumerable<RunnerTestGroup> groups) : this() {
            foreach (RunnerTestGroup group in groups) {
                // Circuit, device and builtin functions are flattened; the fourth kind has no
                // handler, and any other kind throws.
                var visitor = new FuncRunnerTestFunctionVisitor<FlattenedTestFunction>(
                    f => new FlattenedTestFunction(group, f),
                    f => new FlattenedTestFunction(group, f),
                    f => new FlattenedTestFunction(group, f),
                    null,
                    f => throw new ArgumentException(string.Format("Unexpected function type: {0}", f.GetType().Name)));

                foreach (RunnerTestFunction function in group.Functions) {
                    function.Visit(visitor);
                    FlattenedTestFunction flattenedFunction = visitor.Result;
                    m_functions.Add(flattenedFunction);
                }
            }
        }

        /// <summary>
        /// Parses the test function name, determining which group it belongs to.
        /// It must either be in the form "Group.Function" or just "Function".
        /// </summary>
        /// <remarks>
        /// If the test name is in the form "Function" alone then the list of well-known custom group names will
        /// be scanned for a function of that name.
        /// If there is only one function that matches that name and that group is valid for custom tests then the
        /// call succeeds, otherwise the parse fails.
        /// This means, if the group name is missing, every custom test function that parses correctly will always
        /// belong to a valid custom test group.
        /// There is no validation performed on the specified group name itself, so it is possible a test function belonging to
        ///  no existing group, or an existing group that is not valid to execute as a custom test, will be returned without error.
        /// </remarks>
        /// <param name="testName">Function name as text.</param>
        /// <param name="groupName">Resulting group name.</param>
        /// <param name="functionName">Resulting function name.</param>
        /// <returns>If the function name is valid and unambiguous, null. Otherwise a descriptive error.</returns>
        [CanBeNull]
        public Error FindTestFunction([NotNull] string testName, out string groupName, out string functionName) {
            groupName = null;
            functionName = null;

            List<FlattenedTestFunction> matches = FindTestFunctions(testName).ToList();

            string MakeListOfAmbiguousTests() {
                // Gives "G1.F, G2.F or G3.F"; at least two matches are present whenever this is
                // called.
                string list = matches.Take(matches.Count - 1).Select(m => m.ToString()).StringJoin(", ");
                return $"{list} or {matches.Last()}";
            }

            if (matches.Count == 0) {
                return new Error($"Test function '{testName}' not found.");
            }

            if (matches.Count > 1) {
                return new Error($"Test function '{testName}' is ambiguous. It could refer to {MakeListOfAmbiguousTests()}.");
            }

            groupName = matches[0].GroupName;
            functionName = matches[0].Name;

            return null;
        }

        [NotNull, ItemNotNull]
        private IEnumerable<FlattenedTestFunction> FindTestFunctions([NotNull] string testName) {
            // Search the functions just by name:
            bool foundNameMatch = false;
            // An exact match on the bare function name wins, and qualified forms are tried only
            // when there is none.
            foreach (FlattenedTestFunction function in m_functions.Where(f => f.Name == testName)) {
                foundNameMatch = true;
                yield return function;
            }

            if (foundNameMatch) {
                yield break;
            }

            // No functions just with this name, there may be fully qualified names, or common mistakes:
            List<Tuple<string, string>> pairs = TwoWaySplits(testName).ToList();

            bool foundGroupMatch = false;
            // Every dot is a possible group split, so "A.B.C" is tried as group "A" with function
            // "B.C" and as group "A.B" with function "C".
            foreach (Tuple<string, string> pair in pairs) {
                FlattenedTestFunction function = m_functions.FirstOrDefault(f => f.GroupName == pair.Item1 && f.Name == pair.Item2);
                if (function != null) {
                    foundGroupMatch = true;
                    yield return function;
                }
            }

            // Group matches take priority; board-based forms are tried only when no group form
            // matched.
            if (foundGroupMatch) {
                yield break;
            }

            // No functions with a matching group name, try the Board.Function form:
            foreach (Tuple<string, string> pair in pairs) {
                FlattenedTestFunction function = m_functions.FirstOrDefault(f => f.BoardName == pair.Item1 && f.Name == pair.Item2);
                if (function != null) {
                    yield return function;
                }
            }

            // Also try the Group.Board.Function pattern:
            foreach (Tuple<string, string, string> triple in ThreeWaySplits(testName)) {
                FlattenedTestFunction function = m_functions.FirstOrDefault(f => f.GroupName == triple.Item1 &&
                                                                                 f.BoardName == triple.Item2 &&
                                                                                 f.Name == triple.Item3);
                if (function != null) {
                    yield return function;
                }
            }
        }

        [NotNull, ItemNotNull]
        private static IEnumerable<Tuple<string, string>> TwoWaySplits([NotNull] string testName) {
            int dotPos = -1;
            // The next search starts just past the previous dot; a name with no dot yields no
            // splits.
            while ((dotPos = testName.IndexOf('.', dotPos + 1)) >= 0) {
                yield return Tuple.Create(testName.Remove(dotPos), testName.Substring(dotPos + 1));
            }
        }
        
        [NotNull]
        private static IEnumerable<Tuple<string, string, string>> ThreeWaySplits([NotNull] string testName) {
            // Splits the rest again, so "A.B.C.D" gives (A,B,C.D), (A,B.C,D) and (A.B,B... rather
            // (A.B,C,D) among its triples.
            foreach (Tuple<string, string> pair1 in TwoWaySplits(testName)) {
                foreach (Tuple<string, string> pair2 in TwoWaySplits(pair1.Item2)) {
                    yield return Tuple.Create(pair1.Item1, pair2.Item1, pair2.Item2);
                }
            }
        }

        /// <summary>
        /// SkipConstructor lets protobuf build instances without calling the private constructor.
        /// </summary>
        [ProtoContract(SkipConstructor = true)]
        private class FlattenedTestFunction {
            // ReSharper disable InconsistentNaming
            [ProtoMember(1)]
            public readonly string GroupName;
            [ProtoMember(2)]
            public readonly string BoardName;
            [ProtoMember(3)]
            public readonly string DeviceRef;
            [ProtoMember(4)]
            public readonly string Name;
            // ReSharper restore InconsistentNaming

            private FlattenedTestFunction(RunnerTestGroup group, RunnerTestFunction function) {
                GroupName = group.Name;
                Name = function.Name;
            }
            
            public FlattenedTestFunction(RunnerTestGroup group, CircuitTestFunction function) : this(group, (RunnerTestFunction)function) {
                Name = ((RunnerTestFunction)function).Name;
            }
            
            public FlattenedTestFunction(RunnerTestGroup group, DeviceTestFunction function) : this(group, (RunnerTestFunction)function) {
                Name = ((RunnerTestFunction)function).Name;
                // Only device test functions carry a board and device reference, so board-based
                // lookups match only these.
                BoardName = function.Device.BoardName;
                DeviceRef = function.Device.Reference;
            }
            
            public FlattenedTestFunction(RunnerTestGroup group, BuiltinTestFunction function) : this(group, (RunnerTestFunction)function) {
                Name = ((RunnerTestFunction)function).Name;
            }

            [UsedImplicitly]
            public override string ToString() => GroupName + "." + Name;
        }
    }
}
