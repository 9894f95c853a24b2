using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using Melnotro.Edp.Search.Common.Interfaces.Gui;

namespace Melnotro.Edp.Search.Common.View.Utils
{
    /// <summary>
    /// Runs work on the thread of the given dispatcher; at once when already on it.
    /// </summary>
    public class UiDispatcher : IUiDispatcher
    {
        private readonly Dispatcher dispatcher;

        public UiDispatcher(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public void Invoke(Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        public T Invoke<T>(Func<T> function)
        {
            return dispatcher.CheckAccess() ? function() : dispatcher.Invoke(function);
        }

        public void BeginInvoke(Action action)
        {
            dispatcher.BeginInvoke(action);
        }

        public Task BeginInvoke(DispatcherPriority priority, Action action)
        {
            return dispatcher.BeginInvoke(action, priority).Task;
        }
    }
}
