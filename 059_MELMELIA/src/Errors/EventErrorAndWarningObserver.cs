using System;

namespace MELMELIA.Errors
{
	/// <summary>
	/// An observer that generates .NET events when errors and warnings occur.
	/// </summary>
	public class EventErrorAndWarningObserver : IErrorAndWarningObserver
	{
		public event EventHandler<Error>? ErrorAdded;

		public event EventHandler<Error>? ErrorRemoved;

		public event EventHandler<Warning>? WarningAdded;

		public event EventHandler<Warning>? WarningRemoved;

		public event EventHandler<UncategorisedDevice>? UncategorisedDeviceFound;

		public event EventHandler<UncategorisedDevice>? UncategorisedDeviceRemoved;

		public EventErrorAndWarningObserver( IErrorAndWarningObservable observable, Action<EventErrorAndWarningObserver>? subscribe = null )
		{
			// Subscribes during construction, so the handlers are added by subscribe first: the
			// errors and warnings Attach sends at once reach them.
			subscribe?.Invoke( this );
			observable.Attach( this );
		}

		/// <inheritdoc/>
		public void AddError( Error error )
		{
			// Each event goes to current subscribers only; nothing is kept for handlers added
			// later.
			ErrorAdded?.Invoke( this, error );
		}

		/// <inheritdoc/>
		public void RemoveError( Error error )
		{
			ErrorRemoved?.Invoke( this, error );
		}

		/// <inheritdoc/>
		public void AddWarning( Warning warning )
		{
			WarningAdded?.Invoke( this, warning );
		}

		/// <inheritdoc/>
		public void RemoveWarning( Warning warning )
		{
			WarningRemoved?.Invoke( this, warning );
		}

		/// <inheritdoc/>
		public void AddUncategorisedDevice( UncategorisedDevice comp )
		{
			UncategorisedDeviceFound?.Invoke( this, comp );
		}

		/// <inheritdoc/>
		public void RemoveUncategorisedDevice( UncategorisedDevice comp )
		{
			UncategorisedDeviceRemoved?.Invoke( this, comp );
		}
	}
}
