/*
 * A function scheduled to run inside a RunGroup, with its own loop count and its position in the
 * group.
 */
using System;
using System.Linq;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public class RunFunction : RunItem, IEquatable<RunFunction>
	{
		public RunGroup Parent { get; }
		public RunnerTestGroup Group => Parent.Group;
		public RunnerTestFunction Function { get; }

		public override string Name => Function.Name;

		/// <summary>
		/// A default function runs once unless its count is overridden; any other function is not
		/// selected until it is given a loop count.
		/// </summary>
		protected override uint UnderlyingLoops => Function.IsDefault ? 1u : 0;

		public int CurrentLoopIndex { get; set; }

		public int Index { get; internal set; }

		public bool IsConnTest => Function.Function == BuiltinTestFunction.ConnTest.Function;
		
		/// <summary>
		/// True on the final loop of the last selected function in a looped group, once
		/// CurrentLoopIndex has reached Loops; the group needs at least one selected function,
		/// because Last throws on an empty sequence.
		/// </summary>
		public bool IsLastFunctionInLoopedGroup => 
			Parent.IsLooped && 
			Equals(Parent.RunFunctions
			                .Where(f => f.IsSelectedToRun)
			                .Last()) && 
			CurrentLoopIndex >= Loops;

		public RunFunction(RunGroup parent, RunnerTestFunction function)
		{
			Parent = parent;
			Function = function;
		}

		/// <summary>
		/// The loop count is copied only if it was overridden, so otherwise the clone still follows
		/// the function's default.
		/// </summary>
		internal RunFunction Clone(RunGroup newParent)
		{
			var function = new RunFunction(newParent, Function);

			if (LoopsOverridden)
				function.Loops = Loops;

			function.LoopContinuously = LoopContinuously;

			return function;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as RunFunction);
		}

		/// <summary>
		/// Equality compares the underlying functions deeply and ignores parent, index and loop
		/// settings.
		/// </summary>
		public bool Equals(RunFunction other)
		{
			return Function.DeepEquals(other?.Function);
		}

		public override int GetHashCode()
		{
			return Function.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
