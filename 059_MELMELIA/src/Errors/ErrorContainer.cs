namespace MELMELIA.Errors
{
	/// <summary>
	/// A container class for an Error implementing IErrorAndWarningObservable, so classes owning this reference instead of the Error - as
	/// means of having the error attached to the class - can implement IErrorAndWarningObserver by passing their reference on.
	/// </summary>
	public class ErrorContainer : IErrorAndWarningObservable
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="error"> The error. </param>
		public ErrorContainer()
			: this( null )
		{
		}

		public ErrorContainer( Error error )
		{
			// With the field null, the setter below only adds and notifies observers; nothing is
			// removed first.
			m_error = null; // So we don't call RemoveError on intialisation.
			Value = error;
		}


		/// <summary>
		/// The error
		/// </summary>
		public Error Value
		{
			get => m_error;

			set
			{
				// Setting null removes the old error from observers before clearing it.
				if( value is null )
				{
					if( m_error != null )
					{
						m_observers.RemoveError( m_error );
					}

					m_error = null;
					return;
				}

				if( m_error is null )
				{
					m_error = value;
					m_observers.AddError( value );
					return;
				}

				// An equal replacement is ignored, so observers keep the old instance and get no
				// notification.
				if( !m_error.Equals( value ) )
				{
					m_observers.RemoveError( m_error );
					m_error = value;
					m_observers.AddError( m_error );
				}
			}
		}


		/// <summary>
		/// Allows implicit casting of class to an error.
		/// </summary>
		/// <param name="container"> Container to get the error. </param>
		/// <returns> Error in the container. </returns>
		public static implicit operator Error( ErrorContainer container )
		{
			return container.Value;
		}


		public bool Attach( IErrorAndWarningObserver observer )
		{
			// Only a newly added observer is sent the current error; attaching again sends
			// nothing.
			if( m_observers.Add( observer ) )
			{
				if( m_error != null )
				{
					observer.AddError( m_error );
				}

				return true;
			}

			return false;
		}

		private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
		private Error? m_error;
	}
}
