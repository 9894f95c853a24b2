/*
 * Declares a disposable scope that opens and closes, raises Closed, takes typed open listeners and
 * holds ScopeCollections.
 */
using System;
using MELMELIA.DI;

namespace MELMELIA.Common.Container
{
	public interface IScopeManager : IDisposable
	{
		event EventHandler Closed;

		void Open();

		void Close();

		void AddOpenListener<T>(Action<T> listener);

		void AddCollection(ScopeCollection collection);

		void RemoveCollection(ScopeCollection collection);
	}
}
