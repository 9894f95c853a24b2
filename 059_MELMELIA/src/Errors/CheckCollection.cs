using System.Collections;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// A collection of ICheck objects that can be checked as one.
	/// </summary>
	public class CheckCollection : IEnumerable<ICheck>, IErrorAndWarningObservable
	{
		/// <summary>
		/// Creates a new check collection containing the provided checks.
		/// </summary>
		public CheckCollection( params ICheck[] checks )
		{
			// The list is sized to the initial checks; observers attached later reach these checks
			// through Attach, not here.
			m_checks = new List<ICheck>( checks.Length );
			m_checks.AddRange( checks );
		}


		/// <summary>
		/// Adds the provided ICheck to the list
		/// </summary>
		/// <param name="check">Check to add</param>
		public void Add( ICheck check )
		{
			m_checks.Add( check );
			// A check added after observers were attached still gets every observer already
			// registered with the collection.
			m_observers.AttachAllTo( check );
		}

		/// <summary>
		/// Attach the observer to all the checks
		/// </summary>
		public bool Attach( IErrorAndWarningObserver observer )
		{
			// Every current check gets the observer even when it is already in the list, so a
			// repeated Attach reaches the checks again.
			foreach( var item in m_checks )
			{
				item.Attach( observer );
			}

			return m_observers.Add( observer );
		}

		/// <summary>
		/// Checks all the ICheck instances in the collection
		/// </summary>
		///
		/// <returns>
		/// True if all checks succeed, false if one or more fail.
		/// </returns>
		public bool CheckAll()
		{
			var success = true;
			// Every check runs even after one fails, so all problems are reported in one pass
			// rather than stopping at the first.
			foreach( var item in m_checks )
			{
				if( item.Check() == false )
				{
					success = false;
				}
			}

			return success;
		}

		/// <summary>
		/// Calls ClearCheck on all the ICheck instances in the collection
		/// </summary>
		public void ClearAll()
		{
			foreach( var item in m_checks )
			{
				item.ClearCheck();
			}
		}

		/// <summary>
		/// Returns an enumerator over the items in the collection
		/// </summary>
		public IEnumerator<ICheck> GetEnumerator()
		{
			return m_checks.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_checks.GetEnumerator();
		}

		private readonly List<ICheck> m_checks;
		private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
	}
}
