using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// Provides a framework for showing error messages when an error is detected.
	///
	/// The class has been updated to allow a ShowErrorMessages event to be defined by one part
	/// of the application, which is where you should display the messages.  So this part can
	/// be included in plugins.exe without linking lots of extra libraries.
	/// </summary>
	public static class ErrorHelper
	{
		/// <summary>
		/// Add Event Handler for the DisplayErrors event.
		/// </summary>
		public static event EventHandler<DisplayErrorsEventArgs> DisplayErrors
		{
			add
			{
				lock( m_eventLock )
				{
					// New handlers are put ahead of existing ones, so the handler added last runs
					// first.
					if( m_displayErrors is null )
					{
						m_displayErrors = value;
					}
					else
					{
						// Delegates are immutable, so the combine makes a new delegate under the
						// lock and the field then points to it.
						m_displayErrors = value + m_displayErrors;
					}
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

		/// <summary>
		/// Show messages for a list of errors
		/// </summary>
		/// <param name="errors">Errors to show</param>
		public static void ShowErrorMessages( IEnumerable<Error> errors )
		{
			ShowErrorMessages( FindOwner(), errors );
		}


		/// <summary>
		/// Show messages for a list of errors
		/// </summary>
		///
		/// <param name="owner">
		/// Owner window for parent window
		/// </param>
		///
		/// <param name="errors">
		/// Errors to show
		/// </param>
		public static void ShowErrorMessages( IWin32Window owner, IEnumerable<Error> errors )
		{
			ShowErrorMessages( owner, null, null, errors );
		}


		/// <summary>
		/// Show messages for a list of errors
		/// </summary>
		///
		/// <param name="title">
		/// Caption to use for dialog
		/// </param>
		///
		/// <param name="errors">
		/// Errors to show
		/// </param>
		public static void ShowErrorMessages( string title, IEnumerable<Error> errors )
		{
			ShowErrorMessages( FindOwner(), title, errors );
		}


		/// <summary>
		/// Show messages for a list of errors
		/// </summary>
		///
		/// <param name="owner">
		/// Owner window for parent window
		/// </param>
		///
		/// <param name="title">
		/// Caption to use for dialog
		/// </param>
		///
		/// <param name="errors">
		/// Errors to show
		/// </param>
		public static void ShowErrorMessages( IWin32Window owner, string? title, IEnumerable<Error> errors )
		{
			ShowErrorMessages( owner, title, null, errors );
		}


		/// <summary>
		/// Show messages for a list of errors
		/// </summary>
		///
		/// <param name="title">
		/// Caption to use for dialog
		/// </param>
		///
		/// <param name="message">
		/// Main body of message
		/// </param>
		///
		/// <param name="errors">
		/// Errors to show
		/// </param>
		public static void ShowErrorMessages( string? title, string? message, IEnumerable<Error> errors )
		{
			ShowErrorMessages( FindOwner(), title, message, errors );
		}


		/// <summary>
		/// Show messages for a list of errors
		/// </summary>
		///
		/// <param name="owner">
		/// Owner window for parent window
		/// </param>
		///
		/// <param name="title">
		/// Caption to use for dialog
		/// </param>
		///
		/// <param name="message">
		/// Main body of message
		/// </param>
		///
		/// <param name="errors">
		/// Errors to show
		/// </param>
		public static void ShowErrorMessages( IWin32Window owner, string? title, string? message, IEnumerable<Error> errors )
		{
			// Title and message may be null, leaving the handler to pick its own defaults.
			DisplayErrorsEventArgs args = new DisplayErrorsEventArgs( errors ) { Title = title, Message = message, Owner = owner };
			ShowMessages( args );
		}


		/// <summary>
		/// Show a message
		/// </summary>
		/// <param name="message">Messages to show</param>
		public static void ShowErrorMessage( string message )
		{
			ShowErrorMessage( FindOwner(), message );
		}


		/// <summary>
		/// Show a message
		/// </summary>
		///
		/// <param name="owner">
		/// Owner window for parent window
		/// </param>
		///
		/// <param name="message">
		/// Messages to show
		/// </param>
		public static void ShowErrorMessage( IWin32Window owner, string message )
		{
			// A plain string becomes a single uncategorised error with no location.
			var errors = Error.FromString( message ).Singleton();
			var args = new DisplayErrorsEventArgs( errors ) { Owner = owner };
			ShowMessages( args );
		}


		/// <summary>
		/// Shows a message with a title
		/// </summary>
		///
		/// <param name="title">
		/// Message caption
		/// </param>
		///
		/// <param name="errorMessage">
		/// Message
		/// </param>
		public static void ShowErrorMessage( string title, string errorMessage )
		{
			ShowErrorMessage( FindOwner(), title, errorMessage );
		}


		/// <summary>
		/// Shows a message
		/// </summary>
		///
		/// <param name="owner">
		/// Owner window for parent window
		/// </param>
		///
		/// <param name="title">
		/// Message caption
		/// </param>
		///
		/// <param name="errorMessage">
		/// Message
		/// </param>
		public static void ShowErrorMessage( IWin32Window owner, string title, string errorMessage )
		{
			ShowErrorMessages( owner, title, new Error[] { Error.FromString( errorMessage ) } );
		}


		/// <summary>
		/// Shows multiple errors with a message
		/// </summary>
		///
		/// <param name="title">
		/// Message title
		/// </param>
		///
		/// <param name="mainMessage">
		/// Message body
		/// </param>
		///
		/// <param name="errors">
		/// List of messages
		/// </param>
		public static void ShowErrorMessages( string title, string? mainMessage, params Error[] errors )
		{
			ShowErrorMessages( FindOwner(), title, mainMessage, errors );
		}


		/// <summary>
		/// Shows multiple errors with a message
		/// </summary>
		///
		/// <param name="owner">
		/// Owner window for parent window
		/// </param>
		///
		/// <param name="title">
		/// Message title
		/// </param>
		///
		/// <param name="mainMessage">
		/// Message body
		/// </param>
		///
		/// <param name="errors">
		/// List of messages
		/// </param>
		public static void ShowErrorMessages( IWin32Window owner, string title, string? mainMessage, params Error[] errors )
		{
			ShowErrorMessages( owner, title, mainMessage, errors.AsEnumerable() );
		}


		/// <summary>
		/// Shows a message with more detail, such as title and message body
		/// </summary>
		///
		/// <param name="title">
		/// Message title
		/// </param>
		///
		/// <param name="mainMessage">
		/// Message body
		/// </param>
		///
		/// <param name="errorMessage">
		/// Error introduction
		/// </param>
		public static void ShowErrorMessage( string title, string? mainMessage, string errorMessage )
		{
			ShowErrorMessage( FindOwner(), title, mainMessage, errorMessage );
		}


		/// <summary>
		/// Shows a message with more detail, such as title and message body
		/// </summary>
		///
		/// <param name="owner">
		/// Owner window for parent window
		/// </param>
		///
		/// <param name="title">
		/// Message title
		/// </param>
		///
		/// <param name="mainMessage">
		/// Message body
		/// </param>
		///
		/// <param name="errorMessage">
		/// Error introduction
		/// </param>
		public static void ShowErrorMessage( IWin32Window owner, string title, string? mainMessage, string errorMessage )
		{
			ShowErrorMessages( owner, title, mainMessage, new Error[] { Error.FromString( errorMessage ) } );
		}


		/// <summary>
		/// Clear all event handlers from the ErrorHelper instance's DisplayErrors event.
		/// </summary>
		public static void ClearDisplayErrorsEvent( )
		{
			// Drops every subscriber at once; later ShowErrorMessages calls do nothing until a
			// handler is added again.
			lock( m_eventLock )
			{
				m_displayErrors = null;
			}
		}

		/// <summary>
		/// Find the currently active control/window
		/// </summary>
		private static IWin32Window? FindOwner( )
		{
			return DialogBoxHelper.FindOwner();
		}

		private static void ShowMessages( DisplayErrorsEventArgs e )
		{
			// Copied once so a handler removed on another thread between the test and the call
			// cannot leave a null delegate.
			var displayErrors = m_displayErrors;
			// An empty error list raises nothing, and so does a call with no subscriber; the
			// errors are then dropped quietly.
			if( e.Errors.Any() && displayErrors != null )
			{
				// The sender is always null, since the class is static.
				displayErrors( null, e );
			}
		}

		private static readonly object m_eventLock = new object();
		private static EventHandler<DisplayErrorsEventArgs>? m_displayErrors;
	}
}
