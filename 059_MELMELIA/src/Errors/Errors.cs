using System.Collections.Generic;
using MELMELIA.Errors;

namespace MELMELIA.Errors
{
    /// <summary>Receives the errors, warnings and uncategorised devices of the objects it observes.</summary>
    public interface IErrorAndWarningObserver
    {
        void AddError(Error error);
        void RemoveError(Error error);
        void AddWarning(Warning warning);
        void RemoveWarning(Warning warning);
        void AddUncategorisedDevice(UncategorisedDevice comp);
        void RemoveUncategorisedDevice(UncategorisedDevice comp);
    }

    /// <summary>An object whose errors and warnings can be observed; attaching sends the current ones at once.</summary>
    public interface IErrorAndWarningObservable
    {
        bool Attach(IErrorAndWarningObserver observer);
    }

    /// <summary>Collects what an observable reports.</summary>
    public interface ITracker : IErrorAndWarningObserver
    {
        IReadOnlyList<UncategorisedDevice> Devices { get; }
        IReadOnlyList<Error> Errors { get; }
        IReadOnlyList<Warning> Warnings { get; }
        bool HasJtagAccessibleUncategorisedDevices { get; }
        void Clear();
    }
}
