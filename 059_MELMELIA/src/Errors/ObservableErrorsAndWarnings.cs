using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MELMELIA.Errors
{
	public class ObservableErrorsAndWarnings : IErrorAndWarningObservable
	{
		/// <summary>
		/// When false, items are still stored but observers hear of no additions; Remove and the
		/// clear methods still notify them.
		/// </summary>
		public bool AutoAdd { get; set; } = true;

		/// <summary>
		/// Get Errors.
		/// </summary>
		public ReadOnlyCollection<Error> Errors
		{
			get
			{
				if( m_errors is null )
				{
					// A lazily created empty list, so reading never sees null.
					m_errors = new List<Error>( 0 );
				}

				return m_errors.AsReadOnly();
			}
		}


		/// <summary>
		/// Get Warnings.
		/// </summary>
		public ReadOnlyCollection<Warning> Warnings
		{
			get
			{
				if( m_warnings is null )
				{
					m_warnings = new List<Warning>( 0 );
				}

				return m_warnings.AsReadOnly();
			}
		}

		/// <summary>
		/// Adds a warning
		/// </summary>
		///
		/// <remarks>
		/// If one of the same warnings already exists then it will not be added, rather than having multiple instances
		/// of the error.
		/// </remarks>
		///
		/// <param name="warning">
		/// Warning to add
		/// </param>
		public virtual void Add( Warning warning )
		{
			if( AddToList( warning, ref m_warnings ) && AutoAdd )
			{
				m_observers.AddWarning( warning );
			}
		}


		/// <summary>
		/// Adds an error to the class
		/// </summary>
		///
		/// <remarks>
		/// If an identical error already exists in the class, then this one doesn't get added, so the result is just
		/// one instance of the error and not multiple identical errors.
		/// </remarks>
		///
		/// <param name="error">
		/// Error to add
		/// </param>
		public virtual void Add( Error error )
		{
			if( AddToList( error, ref m_errors ) && AutoAdd )
			{
				m_observers.AddError( error );
			}
		}

		/// <summary>
		/// Returns false for a duplicate by Equals, so nothing is added and no notice goes out.
		/// </summary>
		private bool AddToList<T>( T errorBase, ref List<T>? errors )
			where T : ErrorBase
		{
			if( errors is null )
			{
				errors = new List<T>( 1 ) { errorBase };
			}
			else if( errors.Contains( errorBase ) )
			{
				return false;
			}
			else
			{
				errors.Add( errorBase );
			}

			return true;
		}

		/// <summary>
		/// Removes an error from the class
		/// </summary>
		///
		/// <param name="error">
		/// Error to remove
		/// </param>
		public virtual void Remove( Error error )
		{
			// Observers hear of the removal before it leaves the list.
			if( m_errors?.Contains( error ) ?? false )
			{
				m_observers.RemoveError( error );
				m_errors.Remove( error );
			}
		}


		/// <summary>
		/// Removes a warning from the class
		/// </summary>
		///
		/// <param name="warning">
		/// Warning to remove
		/// </param>
		public virtual void Remove( Warning warning )
		{
			if( m_warnings?.Contains( warning ) ?? false )
			{
				m_observers.RemoveWarning( warning );
				m_warnings.Remove( warning );
			}
		}


		/// <summary>
		/// Returns true if the class contains the supplied error
		/// </summary>
		///
		/// <remarks>
		/// This method attempts to match the error details as well as the error center and message
		/// </remarks>
		public bool ContainsError( Error error )
		{
			return m_errors?.Contains( error ) ?? false;
		}


		/// <summary>
		/// Returns true if the class contains the supplied error text
		/// </summary>
		///
		/// <remarks>
		/// This method only attempts to match the error center and message and makes no attempt to
		/// match any warning details
		/// </remarks>
		///
		/// <param name="warning">
		/// Warning text
		/// </param>
		public bool ContainsWarning( Warning warning )
		{
			return m_warnings?.Contains( warning ) ?? false;
		}


		/// <summary>
		/// Clear all warnings
		/// </summary>
		public void ClearWarnings()
		{
			// Observers are told first, while the list still holds the warnings.
			RemoveWarningsFromObservers();
			m_warnings?.Clear();
		}


		/// <summary>
		/// Remove warnings from observer
		/// </summary>
		protected void RemoveWarningsFromObservers()
		{
			if( m_warnings is null )
			{
				return;
			}

			foreach( var item in m_warnings )
			{
				m_observers.RemoveWarning( item );
			}
		}


		/// <summary>
		/// Clear all errors
		/// </summary>
		public void ClearErrors()
		{
			RemoveErrorsFromObservers();
			m_errors?.Clear();
		}


		/// <summary>
		/// Remove errors from observer
		/// </summary>
		protected void RemoveErrorsFromObservers()
		{
			if( m_errors is null )
			{
				return;
			}

			foreach( var item in m_errors )
			{
				m_observers.RemoveError( item );
			}
		}


		/// <summary>
		/// Clear all errors & warnings
		/// </summary>
		public void ClearAll()
		{
			ClearWarnings();
			ClearErrors();
		}

		#region IErrorAndWarningObservable Members

		/// <summary>
		/// Attaches an observer to the class, so the observer gets notified when errors and warnings are added
		/// or removed.
		/// </summary>
		///
		/// <param name="observer">
		/// Observer
		/// </param>
		public bool Attach( IErrorAndWarningObserver observer )
		{
			if( !m_observers.Add( observer ) )
			{
				return false;
			}

			// With AutoAdd off, a new observer receives none of the stored errors or warnings.
			if( !AutoAdd )
			{
				return true;
			}

			if( m_errors != null )
			{
				foreach( var item in m_errors )
				{
					observer.AddError( item );
				}
			}

			if( m_warnings != null )
			{
				foreach( var item in m_warnings )
				{
					observer.AddWarning( item );
				}
			}

			return true;
		}


		public override string ToString()
		{
			// Reading these properties creates empty lists when none exist yet.
			return $"{Errors.Count} errors, {Warnings.Count} warnings";
		}

		#endregion

		private List<Error>? m_errors;

		private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
		private List<Warning>? m_warnings;
	}
}
