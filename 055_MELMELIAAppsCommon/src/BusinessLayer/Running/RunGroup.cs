/*
 * An ordered list of run functions for one runner test group, plus the group's loop and expansion
 * settings. The add and remove methods keep each function's Index equal to its position in the
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public class RunGroup : RunItem, IEnumerable<RunFunction>
	{
		private readonly List<RunFunction> m_functions = new List<RunFunction>();
		private bool? m_expanded;
		public RunnerTestGroup Group { get; }

		public int CurrentLoopIndex { get; set; }

		/// <summary>
		/// A default group runs once unless its count is overridden; any other group is not
		/// selected until it is given a loop count.
		/// </summary>
		protected override uint UnderlyingLoops => Group.IsDefault ? 1 : 0U;

		public int Index { get; internal set; }

		public RunFunction this[int index] => m_functions[index];

		public override string Name => Group.Name;

		public bool IsExpanded
		{
			// Without an explicit setting, the group is expanded unless its test group is marked
			// collapsed.
			get { return m_expanded ?? !Group.IsCollapsed; }
			set { m_expanded = value; }
		}

		public bool IsExpandedOverridden => m_expanded.HasValue;

		public IReadOnlyList<RunFunction> RunFunctions => m_functions;

		public RunGroup(RunnerTestGroup group)
		{
			Group = group;
		}

		/// <summary>
		/// Only overridden loop and expansion settings are copied, so the copy otherwise keeps
		/// following the defaults; each function is cloned with the new group as its parent.
		/// </summary>
		public RunGroup CloneDeep()
		{
			RunGroup group = new RunGroup(Group);
			if (LoopsOverridden)
				group.Loops = Loops;

			if (IsExpandedOverridden)
				group.IsExpanded = IsExpanded;

			group.LoopContinuously = LoopContinuously;

			foreach (RunFunction source in RunFunctions)
			{
				RunFunction function = source.Clone(group);
				group.Add(function);
			}

			return group;
		}

		public void Add(RunFunction function)
		{
			// Index is taken from the current count, so functions added in turn are numbered 0, 1,
			// 2.
			function.Index = m_functions.Count;
			m_functions.Add(function);
		}

		public void AddRange(IEnumerable<RunFunction> functions)
		{
			foreach (RunFunction function in functions)
			{
				Add(function);
			}
		}

		/// <summary>
		/// Removing a function shifts the later ones down, so all indices are renumbered; after
		/// index 1 of three is removed, the last function becomes index 1.
		/// </summary>
		internal void Remove(RunFunction function)
		{
			m_functions.Remove(function);
			RenumberIndices();
		}

		private void RenumberIndices()
		{
			for (int i = 0; i < m_functions.Count; i++)
			{
				m_functions[i].Index = i;
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public IEnumerator<RunFunction> GetEnumerator()
		{
			return m_functions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
