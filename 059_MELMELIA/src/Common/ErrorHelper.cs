/*
 * Routes error messages to whichever handlers have subscribed to DisplayErrors. Each
 * ShowErrorMessage or ShowErrorMessages overload wraps its strings in Error objects and
 * DisplayErrorsEventArgs, then funnels into ShowMessages, which raises the event only when there
 * is at least one error and a handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.Common
{
	public static class ErrorHelper
	{
		static readonly object m_eventLock = new object();

		private static EventHandler<DisplayErrorsEventArgs> m_displayErrors;
		public static event EventHandler<DisplayErrorsEventArgs> DisplayErrors
		{
			add
			{
				lock( m_eventLock )
				{
					// A new handler is combined in front of the existing ones, so the most
					// recently added handler runs first.
					m_displayErrors = value + m_displayErrors;
				}
			}
			remove
			{
				lock( m_eventLock )
				{
					m_displayErrors -= value;
				}
			}
		}

		public static void ShowErrorMessages( IWin32Window owner, IEnumerable<Error> errors )
		{
			ShowErrorMessages( owner, null, null, errors );
		}

		public static void ShowErrorMessages( IWin32Window owner, string title, IEnumerable<Error> errors )
		{
			ShowErrorMessages( owner, title, null, errors );
		}

		public static void ShowErrorMessages( IWin32Window owner, string title, string message, IEnumerable<Error> errors )
		{
			DisplayErrorsEventArgs e = new DisplayErrorsEventArgs( errors ) { Title = title, Message = message, Owner = owner };
			ShowMessages( e );
		}

		public static void ShowErrorMessage( IWin32Window owner, string message )
		{
			// Unlike the other single-message overloads, this one sets no title or main message,
			// leaving both null.
			IEnumerable<Error> errors = IEnumerableExtensions.Singleton( new Error( message ) );
			ShowMessages( new DisplayErrorsEventArgs( errors ) { Owner = owner } );
		}

		public static void ShowErrorMessage( IWin32Window owner, string title, string mainMessage, string errorMessage )
		{
			ShowErrorMessages( owner, title, mainMessage, new Error[] { new Error( errorMessage ) } );
		}

		public static void ShowErrorMessage( IWin32Window owner, string title, string errorMessage )
		{
			ShowErrorMessages( owner, title, new Error[] { new Error( errorMessage ) } );
		}

		public static void ShowErrorMessages( IWin32Window owner, String title, string mainMessage, params Error[] errors )
		{
			ShowErrorMessages( owner, title, mainMessage, errors.AsEnumerable() );
		}
		
		public static void ClearDisplayErrorsEvent()
		{
			lock( m_eventLock )
			{
				m_displayErrors = null;
			}
		}

		private static void ShowMessages( DisplayErrorsEventArgs e )
		{
			// Copying the delegate to a local means a concurrent remove or ClearDisplayErrorsEvent
			// cannot null it between the check and the call.
			var dlg = m_displayErrors;

			// An empty error sequence shows nothing, and handlers always receive a null sender.
			if( e.Errors.Any() && dlg != null )
			{
				dlg( null, e );
			}
		}
	}

	public class DisplayErrorsEventArgs : EventArgs
	{
		/// <summary>
		/// The sequence is kept as given, so a lazy sequence is enumerated once by Any and again by
		/// each handler.
		/// </summary>
		public readonly IEnumerable<Error> Errors;
		public string Message { get; set; }
		public string Title { get; set; }
		public IWin32Window Owner { get; set; }

		public DisplayErrorsEventArgs( IEnumerable<Error> errors )
		{
			Errors = errors;
		}
	}
}
