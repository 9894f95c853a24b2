/*
 * Base for project work started through Run, which calls the subclass's RunCore and then raises
 * Completed. Errors are collected lazily. Completed is raised through the SynchronizationContext
 * captured at construction, so a task built on a UI thread notifies on that context even when it
 * runs elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELMELIA.Common.Extensions;
using MELMELIA.Errors;
using MELMELIA.Threading;

namespace MELMELIA.AppsCommon
{
	public abstract class ProjectTask
	{
		public event EventHandler Completed;

		public IProjectState ProjectState { get; protected set; }

		public string ProjectFilename { get; private set; }

		/// <summary>
		/// Stays an empty sequence until the first error is added.
		/// </summary>
		public IEnumerable<Error> Errors => m_errors ?? Enumerable.Empty<Error>();

		private List<Error> m_errors;

		private readonly SynchronizationContext m_context;

		public abstract string ErrorTitle { get; }

		public ProjectTask(string projectFilename)
		{
			m_context = SynchronizationContext.Current;
			ProjectFilename = projectFilename;
		}

		public void Run()
		{
			RunCore();

			FireCompleted();
		}

		protected abstract void RunCore();

		protected void AddError(Error error)
		{
			if (m_errors == null)
			{
				m_errors = new List<Error>();
			}
			m_errors.Add(error);
		}

		protected void AddErrors(IEnumerable<Error> errors)
		{
			if (m_errors == null)
			{
				m_errors = new List<Error>();
			}
			m_errors.AddRange(errors);
		}

		private void FireCompleted()
		{
			// Copying the event into a local keeps a handler that unsubscribes between the null
			// check and the call from causing a null invocation.
			EventHandler completedHandler = Completed;

			if (completedHandler != null)
			{
				if (m_context == null)
				{
					completedHandler(this, EventArgs.Empty);
				}
				else
				{
					m_context.Send(() => completedHandler(this, EventArgs.Empty));
				}
			}
		}
	}
}
