/*
 * Adds a millisecond timeout to the transmission line calculator, along with busy, time-out and
 * done flags, reset and commit calls and a Completed event.
 */
using System;

namespace Melnotro.LayerStackManager.Services
{
    public interface IBackgroundTransmissionLineCalculator : ITransmissionLineCalculator
    {
        int TimeoutDelayInMS { get; set; }

        bool IsBusy { get; }
        bool IsTimeOut { get; }
        bool IsDone { get; }
        void SetReadyToRun();
        void CommitChanges();

        event EventHandler Completed;
    }
}
