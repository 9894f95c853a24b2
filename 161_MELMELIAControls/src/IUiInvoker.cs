/*
 * Runs actions on the UI thread, either through Send, which can return a value, or through Post.
 */
using System;

namespace MELMELIA.Controls
{
    public interface IUiInvoker
    {
        bool InvokeRequired { get; }
        void Send(Action action);
        T Send<T>(Func<T> action);
        void Post(Action action);
    }
}
