using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// A collection of ICheckWithState objects that can be checked as one.
	/// </summary>
	///
	/// <typeparam name="T">
	/// The type of the state used in each of the checks.
	/// </typeparam>
	public class CheckWithStateCollection<T> : List<ICheckWithState<T>>
	{
		/// <summary>
		/// Checks all the ICheckWithState instances in the collection, passing them the provided state.
		/// </summary>
		/// <param name="state">State to pass to all the checks.</param>
		public void CheckAll( T state )
		{
			// Since this class is non-const, it isn't thread-safe; but until now it was called from a modal-dialog-box, which effectively
			// made one thread wait until the other has finished.  Now it's triggered on a background task it can lead to it being called
			// while it is already running.  So protect it from that possibility.
			if( m_runningCheck )
			{
				// A call made while a pass is running returns at once without checking; the state
				// it was given is not used.
				return;
			}

			try
			{
				// Set inside the try so the finally always resets it, even if a check throws, and
				// later calls are not locked out.
				m_runningCheck = true;
				foreach( var item in this )
				{
					item.Check( state );
				}
			}
			finally
			{
				m_runningCheck = false;
			}
		}

		/// <summary>
		/// Calls ClearCheck on all the ICheckWithState instances in the collection
		/// </summary>
		public void ClearAll()
		{
			// Since this class is non-const, it isn't thread-safe; but until now it was called from a modal-dialog-box, which effectively
			// made one thread wait until the other has finished.  Now it's triggered on a background task it can lead to it being called
			// while it is already running.  So protect it from that possibility.
			if( m_runningCheck )
			{
				// Clearing while a pass is running is skipped, so the running checks do not see
				// their results cleared under them.
				return;
			}

			// Each item is cast to ICheck, so every element added must also implement ICheck or
			// the loop throws InvalidCastException.
			foreach( ICheck item in this )
			{
				item.ClearCheck();
			}
		}

		private bool m_runningCheck;
	}
}
