/*
 * Registry of async handlers keyed by event id. Handlers can be registered, optionally with a
 * delay, and unregistered. An id can be raised, frozen or unfrozen, and its processing can be
 * awaited.
 */
using System;
using System.Threading.Tasks;

namespace Melnotro.Edp.Search.Common.View.Services
{
    public interface IEventManager
    {
        void RegisterEventHandler(string eventId, Func<Task> handler);
        void RegisterEventHandlerDelayed(string eventId, Func<Task> handler, int delay);
        void UnregisterEventHandler(string eventId, Func<Task> handler);
        Task RaiseEvent(string eventId);
        void Freeze(string eventId);
        void Unfreeze(string eventId);
        Task WaitForEventProcessingFinished(string eventId);
    }
}
