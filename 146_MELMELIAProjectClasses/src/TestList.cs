/*
 * Holds an ordered list of runner test groups and a set of run conditions keyed by name, built
 * from existing groups and conditions or from a stored TestListInfo. Resolve binds each group to a
 * Project and then checks the project's test devices. A flag makes repeat calls do nothing until
 * Detach clears it. Errors are gathered on each enumeration from duplicate-condition errors
 * recorded during construction, then from the groups, then from each condition's compilation
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.ProjectClasses {

	public class TestList : IEnumerable<RunnerTestGroup> {
		/// <summary>
		/// Created only on the first AddError, so it stays null when no duplicate condition was
		/// found.
		/// </summary>
		private List<Error> m_errors;

		[NotNull] private readonly List<RunnerTestGroup>         m_groups     = new List<RunnerTestGroup>();
		[NotNull] private readonly Dictionary<string, RunnerCondition> m_conditions = new Dictionary<string, RunnerCondition>();

		private bool m_resolved;

		public int Count => m_groups.Count;

		public RunnerTestGroup this[int index] => m_groups[index];

		/// <summary>
		/// Returns the first group with that name, or null when none matches.
		/// </summary>
		public RunnerTestGroup this[string name] => m_groups.FirstOrDefault(g => g.Name == name);

		public ReadonlyDictionaryProperty<string, RunnerCondition> Conditions { get; }

		public IEnumerable<Error> Errors {
			get {
				if (  m_errors != null ) {
					foreach ( var error in m_errors ) {
						yield return error;
					}
				}
				foreach ( var error in m_groups.SelectMany(g => g.Errors) ) {
					yield return error;
				}
				foreach ( var error in m_conditions.Values.SelectMany(c => c.CompilationState.Errors) ) {
					yield return error;
				}
			}
		}

		/// <summary>
		/// Only groups contribute warnings; conditions add none.
		/// </summary>
		public IEnumerable<Warning> Warnings {
			get {
				foreach ( var warning in m_groups.SelectMany(g => g.Warnings) ) {
					yield return warning;
				}
			}
		}

		/// <summary>
		/// True as soon as any condition, or any argument of any function in any group, is not
		/// compiled.
		/// </summary>
		internal bool NeedsRecompile => ((IEnumerable<RunnerCondition>) Conditions).Any(c => !c.CompilationState.IsCompiled) || AllArguments.Any(a => !a.CompilationState.IsCompiled);

		/// <summary>
		/// Flattens every argument of every function of every group, in group order and then
		/// function order.
		/// </summary>
		internal IEnumerable<TestFunctionArgument> AllArguments => m_groups
			.SelectMany(g => g.Functions, (g, f) => new { g, f })
			.SelectMany(a => a.f.AllArguments, (b, a) => a);

		private TestList() {
			Conditions = m_conditions.ToReadonlyProperty();
		}

		/// <summary>
		/// The new list holds the same group and condition objects as other. Each group's function
		/// names are checked again.
		/// </summary>
		public TestList(TestList other) : this(other, other.Conditions) {}

		public TestList(IEnumerable<RunnerTestGroup> groups, IEnumerable<RunnerCondition> conditions) : this() {
			foreach ( var @group in groups ) {
				@group.AssertAllTestFunctionNamesUnique();
				m_groups.Add(@group);
			}
			foreach ( var condition in conditions ) {
				// A duplicate condition name is recorded as an error rather than thrown, and the
				// first condition with that name is kept.
				AddCondition(condition);
			}
		}

		internal TestList(params RunnerTestGroup[] groups) : this(groups.AsEnumerable(), Enumerable.Empty<RunnerCondition>()) { }

		public TestList([NotNull] TestListInfo info) : this() {
			// Conditions that fail IsValid are skipped without any error. All conditions are added
			// before any group is built.
			foreach ( var condition in info.Conditions.Where(c => c.IsValid) ) {
				AddCondition(new RunnerCondition(condition));
			}

			foreach ( var groupInfo in info.Groups ) {
				// The name set is per group, so two groups may hold functions with the same name.
				// Each function is created seeing the names of those before it.
				var functionNames = new HashSet<string>();
				List<RunnerTestFunction> functions = new List<RunnerTestFunction>(groupInfo.Functions.Count);
				foreach ( var functionInfo in groupInfo.Functions ) {
					var function = functionInfo.CreateRunnerFunction(functionNames);
					functionNames.Add(function.Name); // Because CreateRunnerFunction cannot update functionNames - it is done here instead
					functions.Add(function);
				}

				// A missing condition or profile name becomes an empty string.
				var group = new RunnerTestGroup(groupInfo.Name, functions, groupInfo.ConditionName ?? "", groupInfo.ProfileName ?? "", groupInfo.IsCollapsed, new VariantProfileMapping(groupInfo.VariantProfiles));
				m_groups.Add(group);
			}
		}

		internal void Resolve(Project project) {
			if (m_resolved) {
				return;
			}
			foreach ( var group in m_groups ) {
				@group.Resolve(project);
			}

			// Device checks run only after every group has been resolved.
			foreach ( var device in project.TestDevices ) {
				device.CheckMissingTestDeviceFunctions();
			}

			m_resolved = true;
		}

		[UsedImplicitly]
		internal void Detach() {
			// On a list that is not resolved, Detach does nothing.
			if (!m_resolved) {
				return;
			}
			foreach ( var group in m_groups ) {
				@group.Detach();
			}
			m_resolved = false;
		}

		internal IEnumerable<CompatVersionInfo<ProjectCompatVersion>> EnumerateCompatVersionInfo() {
			foreach ( var info in m_groups.SelectMany(g => g.EnumerateCompatVersionInfo()) ) {
				yield return info;
			}

			// Having even one condition requires the NewTestList project version.
			if (m_conditions.Count > 0) {
				yield return ProjectCompatVersion.NewTestList.ToInfo("The test list contains one or more conditions");
			}
		}

		private void AddCondition(RunnerCondition condition) {
			if ( m_conditions.ContainsKey(condition.Name) ) {
				AddError(new Error($"Condition {condition.Name} defined more than once"));
			} else {
				m_conditions.Add(condition.Name, condition);
			}
		}

		private void AddError([NotNull] Error error) {
			if ( m_errors == null ) {
				m_errors = new List<Error>(1) { error };
			} else {
				m_errors.Add(error);
			}
		}

		public IEnumerator<RunnerTestGroup> GetEnumerator() {
			return m_groups.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return m_groups.GetEnumerator();
		}
	}
}
