namespace MELMELIA.Errors
{
	/// <summary>
	/// A class to hold IErrorAndWarningObserver so IErrorAndWarningObservable classes can implement IErrorAndWarningObserverCount as a
	/// class member rather than inheritance.
	/// </summary>
	/// <remarks>
	/// Note that objects are held as weak references, so if they are not reference elsewhere they may get garbage collected when it is
	/// searched.
	/// </remarks>
	public class ErrorAndWarningObserverList : IErrorAndWarningObserver
	{
		/// <summary>
		/// Holds the observers; the list's doc notes they are weak references, so uncollected ones
		/// may drop out when searched.
		/// </summary>
		private ObserverContainer m_observers;

		internal int ObserverCount => m_observers.Count();

		#region IErrorAndWarningObserverCount Members

		/// <summary>
		/// Add an observer to the observer list
		/// </summary>
		/// <param name="observer">
		/// Observer to add
		/// </param>
		///
		/// <returns>
		/// True if the observer is added, false if it is already in the list.
		/// </returns>
		public bool Add( IErrorAndWarningObserver observer )
		{
			return m_observers.Add( observer );
		}


		/// <summary>
		/// Removes the provided observer from the list
		/// </summary>
		public void Remove( IErrorAndWarningObserver observer )
		{
			m_observers.Remove( observer );
		}

		#endregion

		/// <summary>
		/// Adds all observers in the observer list to the provided observable class, so any errors or warnings that are added
		/// to the observable class will be sent to all IErrorAndWarningObserver instances in the observer list.
		/// </summary>
		/// <param name="observable">
		/// Observable class to add observers from observer list to.
		/// </param>
		public void AttachAllTo( IErrorAndWarningObservable observable )
		{
			// Only observers still returned by the container are attached; observers dropped from
			// it are skipped.
			foreach( var item in m_observers.Get() )
			{
				observable.Attach( item );
			}
		}

		#region IErrorAndWarningObservable Members

		/// <summary>
		/// Informs the observers that an error has been found
		/// </summary>
		public void AddError( Error error )
		{
			// Each notification walks a fresh Get() of the observers, so observers dropped from
			// the container are not notified.
			foreach( var item in m_observers.Get() )
			{
				item.AddError( error );
			}
		}


		/// <summary>
		/// Informs the observers that an error has been removed
		/// </summary>
		public void RemoveError( Error error )
		{
			foreach( var item in m_observers.Get() )
			{
				item.RemoveError( error );
			}
		}


		/// <summary>
		/// Adds an uncategorised device to the list
		/// </summary>
		///
		/// <param name="comp">
		/// Uncategorised component
		/// </param>
		public void AddUncategorisedDevice( UncategorisedDevice comp )
		{
			foreach( var item in m_observers.Get() )
			{
				item.AddUncategorisedDevice( comp );
			}
		}


		/// <summary>
		/// Removes an uncategorised device from the list
		/// </summary>
		///
		/// <param name="comp">
		/// Uncategorised component
		/// </param>
		public void RemoveUncategorisedDevice( UncategorisedDevice comp )
		{
			foreach( var item in m_observers.Get() )
			{
				item.RemoveUncategorisedDevice( comp );
			}
		}


		/// <summary>
		/// Informs the observers that a warning has been found
		/// </summary>
		/// <param name="warning">
		/// Warning
		/// </param>
		public void AddWarning( Warning warning )
		{
			foreach( var item in m_observers.Get() )
			{
				item.AddWarning( warning );
			}
		}


		/// <summary>
		/// Informs the observers that a warning has been removed
		/// </summary>
		/// <param name="warning">
		/// Warning
		/// </param>
		public void RemoveWarning( Warning warning )
		{
			foreach( var item in m_observers.Get() )
			{
				item.RemoveWarning( warning );
			}
		}

		#endregion
	}
}
