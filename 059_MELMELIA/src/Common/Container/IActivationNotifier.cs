using System;

namespace MELMELIA.Common.Container
{
	/// <summary>
	/// This is used with Autofac to enable notifications when a component is created, it allows components to avoid creation unless they are actually going to be used.
	/// It is also possible to swap implementations for different modes like production to mocks for testing purposes.
	/// E.g. IMeasurements is not created unless the MeasurementsManager is created, and MeasurementsManager can be swapped out with a TestManager that replaces IMeasurements.
	/// </summary>
	public interface IActivationNotifier<T>
	{
		/// <summary>
		/// Raised when an instance of T is created.
		/// </summary>
		event EventHandler<ActivatedEventArgs<T>> Activated;

		/// <summary>
		/// Called with the newly created instance; it raises Activated.
		/// </summary>
		void OnCreated(T instance);
	}
}
