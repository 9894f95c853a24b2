/*
 * Holds one test scheduled in a run, with its ordered list of RunFunction entries and the loop
 * settings inherited from RunItem. CloneDeep copies the settings and every function, ToRun reports
 * whether anything will execute, and ReorderRunFunctions rearranges the functions by index.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running {
	public class RunTest : RunItem {
		public readonly RunnerTest Test;
		public int GroupIndex;
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public readonly List<RunFunction> RunFunctions;

		public RunTest() {
			RunFunctions = new List<RunFunction>();
			IsExpanded = true;
		}
		
		public RunTest(RunnerTest test)
			: this() {
			Test = test;
		}

		public override String Name {
			get {
				return Test.Name;
			}
		}

		public bool IsExpanded { get; set; }

		/// <summary>
		/// Builds a new RunTest for the same test and copies the loop settings. Each
		/// RunFunction.Clone call is given the clone, so the copies are built against the new test.
		/// </summary>
		public RunTest CloneDeep() {
			var clone = new RunTest(Test) {
				Loops = Loops,
				LoopsAtRuntime = LoopsAtRuntime,
				LoopContinuously = LoopContinuously,
			};
			foreach (var rf in RunFunctions) {
				var clonedFunction = rf.Clone(clone);
				clone.RunFunctions.Add(clonedFunction);
			}
			return clone;
		}

		public bool ToRun {
			get {
				// True when at least one function has a positive loop count or loops continuously,
				// so a test with no functions is never run.
				return RunFunctions.Any(rf => rf.Loops > 0 || rf.LoopContinuously);
			}
		}
		
		/// <summary>
		/// indices[i] is the current position of the function that moves to position i. For A, B, C
		/// and indices 2, 0, 1 the result is C, A, B. An index outside the list throws from the
		/// list indexer before anything is cleared.
		/// </summary>
		public void ReorderRunFunctions(List<int> indices) {
			if (indices.Count != RunFunctions.Count) {
				throw new ArgumentOutOfRangeException("indices");
			}
			var oldFunctions = new List<RunFunction>();
			foreach (var idx in indices) {
				oldFunctions.Add(RunFunctions[idx]);
			}
			RunFunctions.Clear();
			RunFunctions.AddRange(oldFunctions);
		}
		
		public override String ToString() {
			return Name;
		}
	}
}
