/*
 * Carries the new WorkingState, fixed at construction, to handlers of a working-state change
 * event.
 */
using System;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
    public class WorkingStateChangedEventArgs : EventArgs
    {
        public WorkingState State { get; }

        public WorkingStateChangedEventArgs(WorkingState state)
        {
            State = state;
        }
    }
}
