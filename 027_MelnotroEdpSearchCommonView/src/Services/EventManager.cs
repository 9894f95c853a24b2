using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.Services
{
    /// <summary>
    /// Named events of a search panel. Raising an event runs its handlers one after another; a
    /// delayed handler runs only after the event has been quiet for its delay. While an event is
    /// frozen, raising it does nothing.
    /// </summary>
    public class EventManager : IEventManager
    {
        private readonly Dictionary<string, List<Func<Task>>> handlers = new Dictionary<string, List<Func<Task>>>();
        private readonly Dictionary<string, int> frozen = new Dictionary<string, int>();
        private readonly Dictionary<string, Task> running = new Dictionary<string, Task>();
        private readonly Dictionary<Func<Task>, Func<Task>> delayedHandlers = new Dictionary<Func<Task>, Func<Task>>();

        public void RegisterEventHandler(string eventId, Func<Task> handler)
        {
            if (!handlers.TryGetValue(eventId, out var list))
            {
                list = new List<Func<Task>>();
                handlers[eventId] = list;
            }
            list.Add(handler);
        }

        public void RegisterEventHandlerDelayed(string eventId, Func<Task> handler, int delay)
        {
            var runner = new DeferredTaskRunner(handler, delay);
            Func<Task> deferred = runner.ExecuteAsync;
            RegisterEventHandler(eventId, deferred);
            delayedHandlers[handler] = deferred;
        }

        public void UnregisterEventHandler(string eventId, Func<Task> handler)
        {
            if (handlers.TryGetValue(eventId, out var list))
            {
                list.Remove(delayedHandlers.TryGetValue(handler, out var deferred) ? deferred : handler);
            }
            delayedHandlers.Remove(handler);
        }

        public Task RaiseEvent(string eventId)
        {
            if (frozen.TryGetValue(eventId, out var count) && count > 0 || !handlers.TryGetValue(eventId, out var list))
            {
                return Task.FromResult(false);
            }

            var task = RunHandlers(list.ToList());
            running[eventId] = task;
            return task;
        }

        public void Freeze(string eventId)
        {
            frozen.TryGetValue(eventId, out var count);
            frozen[eventId] = count + 1;
        }

        public void Unfreeze(string eventId)
        {
            if (frozen.TryGetValue(eventId, out var count) && count > 0)
            {
                frozen[eventId] = count - 1;
            }
        }

        public Task WaitForEventProcessingFinished(string eventId)
        {
            return running.TryGetValue(eventId, out var task) ? task : Task.FromResult(false);
        }

        private static async Task RunHandlers(IEnumerable<Func<Task>> list)
        {
            foreach (var handler in list)
            {
                await handler().ConfigureAwait(true);
            }
        }
    }
}
