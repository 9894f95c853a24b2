/*
 * Disposable notification handler with a fluent setup: each With method returns a handler, so
 * server, parameter, type and code criteria chain before RegisterHandler and UnregisterHandler are
 * called.
 */
using RT_ClientServerInterface;
using System;

namespace DXP
{
	public interface IFilteredNotificationHandler : INotificationHandler, IDisposable
	{
		string Filter { get; }

		IFilteredNotificationHandler WithServer(IServerModule server);
		IFilteredNotificationHandler WithParameter(string parameterName, string parameterValue);
		IFilteredNotificationHandler WithType(string type);
		IFilteredNotificationHandler WithCode(int codes);

		void RegisterHandler();
		void UnregisterHandler();
	}
}
