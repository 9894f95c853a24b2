using System;

namespace Melnotro.Edp.Search.Common.Interfaces.Utils
{
	/// <summary>
	/// Provides a container that can be used to safely store multiple <see cref="IDisposable"/> objects for
	/// later producing one method to call which will dispose all objects added to the container.
	/// </summary>
	public class CompositeDisposable : IDisposable
	{
		private readonly IDisposable[] disposables;

		/// <summary>
		/// Initializes a new instance of the <see cref="CompositeDisposable"/> class.
		/// </summary>
		/// <param name="disposables">Collection of disposables.</param>
		public CompositeDisposable(params IDisposable[] disposables)
		{
			// The array is stored as given, not copied. A null element makes Dispose throw at that
			// element, and later elements are then not disposed.
			this.disposables = disposables;
		}

		/// <summary>
		/// Disposes the object (deleting data). 
		/// </summary>
		/// <param name="disposing"><see langword="True"/> if Dispose() was called.</param>
		protected virtual void Dispose(bool disposing)
		{
			// The dispose(bool) pattern. Nothing is released on the finaliser path, because the
			// contained objects may already be finalised.
			if (!disposing)
			{
				return;
			}

			// Disposes in the order given. Each Dispose call disposes all items again, so the
			// items themselves must tolerate repeated disposal.
			foreach (var disposable in disposables)
			{
				disposable.Dispose();
			}
		}

		/// <summary>
		/// Performs disposing operation.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
