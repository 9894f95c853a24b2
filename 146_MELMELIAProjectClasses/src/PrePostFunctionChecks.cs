/*
 * Reports an error when the post-function or post-testing function named in the project's
 * PrePostFunctions is not among the matching test functions the project lists. Each check reads
 * both the chosen name and the candidate list through delegates, so every run sees current values.
 * Checks run once at construction and again on each XJEaseCodeChanged event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Errors;
using MELMELIA.Common;



namespace MELMELIA.ProjectClasses
{
	internal class PrePostFunctionChecks : IDisposable, IErrorAndWarningObservable
	{
		private readonly Project m_project;
		private readonly PrePostFunctions m_functions;
		private bool m_isDisposed;

		private class FunctionCheck : ErrorCheck
		{
			public string FunctionName => m_functionName();
			private readonly Func<string> m_functionName;
			private readonly Func<IEnumerable<string>> m_suitableFunctions;

			public FunctionCheck(Func<string> functionName, Func<IEnumerable<string>> suitableFunctions)
			{
				m_functionName = functionName;
				m_suitableFunctions = suitableFunctions;
			}

			public override bool Check()
			{
				var name = m_functionName();
				// A null name passes, so leaving a function unset raises no error.
				return name == null || m_suitableFunctions().Contains(name);
			}
		}

		private readonly List<FunctionCheck> m_checks;

		public PrePostFunctionChecks(Project project, PrePostFunctions functions)
		{
			m_project = project;
			m_functions = functions;

			m_project.XJEaseCodeChanged += Project_XJEaseCodeChanged;
			var postCheck = new FunctionCheck(() => m_functions.PostFunction, () => m_project.TestFunctions.PostFunctionFunctions);
			var postTestCheck = new FunctionCheck(() => m_functions.PostTesting, () => m_project.TestFunctions.PostTestingFunctions);
			m_checks = new List<FunctionCheck>(2)
			{
				postCheck,
				postTestCheck
			};

			// Each check is attached to the project tracker as its observer.
			Attach(m_project.ProjectTracker);
			RunChecks();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed && disposing)
			{
				// Unsubscribing stops the project from triggering reruns after disposal.
				m_project.XJEaseCodeChanged -= Project_XJEaseCodeChanged;
				foreach (var x in m_checks)
				{
					// Clearing each Error leaves no stale error on the checks once they are
					// disposed.
					x.Error = null;
				}
			}
			m_isDisposed = true;
		}

		private void Project_XJEaseCodeChanged(object sender, EventArgs e)
		{
			RunChecks();
		}

		private void RunChecks()
		{
			foreach (var check in m_checks)
			{
				if (!check.Check())
				{
					check.Error = new Error("XJRunner test functions: Unable to find function {0}", check.FunctionName) { Screens = new[] { ScreenId.TestFunctions }};
				}
				else
				{
					check.Error = null;
				}
			}
		}

		public bool Attach(IErrorAndWarningObserver observer)
		{
			foreach (var check in m_checks)
			{
				check.Attach(observer);
			}
			return true;
		}
		
	}
}
