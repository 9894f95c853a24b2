/*
 * Reports updating state changes and accepts actions to invoke once updating ends.
 */
using System;

namespace Melnotro.ActiveBOM.Server.Common
{
    public interface IUpdatingController
    {
        event EventHandler<UpdatingEventArgs> StateChanged;
        void InvokeOnceEnded(Action action);
    }
}
