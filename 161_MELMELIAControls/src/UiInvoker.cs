/*
 * An application-wide invoker that sends or posts work to the main UI thread's
 * SynchronizationContext. The context is captured when the main form's Load event fires, after
 * SetupFromMainForm, or by calling SetupFromCurrentContext directly on the UI thread. If the
 * context is requested before that, Context logs an error and synchronously invokes the main form
 * to capture it there, and it throws when no main form has been set.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.DI;
using MELMELIA.Threading;
using MELMELIA.WinForms;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
	[Lifetime( Lifetime.Singleton, LifetimeScope.Application )]
	public class UiInvoker : IUiInvoker
	{
		Form m_mainForm;
		SynchronizationContext m_context;
		int m_threadId;

		public SynchronizationContext Context
		{
			get
			{
				if (m_context == null)
				{
					if (m_mainForm == null)
						throw new InvalidOperationException("Trying to invoke to main form, but no main form has been activated");

					OutputSource.Error.WriteLine("UiInvoker is not configured; doing synchronous invoke");
					// Invoking on the form runs the setup on the form's own thread, so the
					// captured context and thread id are that thread's.
					m_mainForm.Invoke(SetupFromCurrentContext);
				}
				return m_context;
			}
		}

		public void SetupFromMainForm( Form mainForm )
		{
			m_mainForm = mainForm;
			m_mainForm.Load += (_,e) => SetupFromCurrentContext();
		}

		public void SetupFromCurrentContext()
		{
			m_context = SynchronizationContext.Current;
			m_threadId = Thread.CurrentThread.ManagedThreadId;
		}

		public bool InvokeRequired
		{
			get
			{
				// Checks the thread id captured at setup first, then falls back to comparing
				// contexts; before any setup, only the main form can say that invoking is needed.
				if (m_threadId == Thread.CurrentThread.ManagedThreadId)
					return false;

				if (m_context != null)
					return m_context != SynchronizationContext.Current;

				// With neither a context nor a main form, this reports false.
				return m_mainForm != null && m_mainForm.InvokeRequired;
			}
		}

		public void Send( Action action )
		{
			Context.Send( action );
		}

		public T Send<T>(Func<T> action)
		{
			T result = default;
			Context.Send(() => result = action());
			return result;
		}

		public void Post( Action action )
		{
			Context.Post( action );
		}
	}
}
