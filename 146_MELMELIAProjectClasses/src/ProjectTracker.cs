/*
 * Wraps an Errors.Tracker and fans out additions and removals of errors, warnings and
 * uncategorised devices. Each change goes first to every attached observer and then to the
 * matching .NET event. The constructor attaches the inner tracker as an observer, so it stores
 * each change, and the public lists read straight from it. Attach replays the current contents to
 * each newly added observer.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Errors;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
    public class ProjectTracker : ITracker
    {
        public event EventHandler<Error> ErrorAdded;
        public event EventHandler<Error> ErrorRemoved;
        public event EventHandler<Warning> WarningAdded;
        public event EventHandler<Warning> WarningRemoved;
        public event EventHandler<UncategorisedDevice> UncategorisedDeviceFound;
        public event EventHandler<UncategorisedDevice> UncategorisedDeviceRemoved;

        /// <summary>
        /// Holds the stored errors, warnings and devices that the read-only properties expose.
        /// </summary>
        private readonly Errors.Tracker m_tracker;

        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        public ProjectTracker(Project project)
        {
            m_tracker = new Errors.Tracker();
            // The inner tracker joins the observer list before the project is given this tracker,
            // so it is already recording any report that follows.
            Attach(m_tracker);
            project.Attach(this);
        }

        public bool HasJtagAccessibleUncategorisedDevices => m_tracker.HasJtagAccessibleUncategorisedDevices;
        public IReadOnlyList<UncategorisedDevice> Devices => m_tracker.Devices;
        public IReadOnlyList<Error> Errors => m_tracker.Errors;
        public IReadOnlyList<Warning> Warnings => m_tracker.Warnings;

        public void Detach(IErrorAndWarningObserver observer)
        {
            m_observers.Remove(observer);
        }

        /// <summary>
        /// Observers are updated before the event is raised, so while the inner tracker is
        /// attached, handlers already see the error in Errors.
        /// </summary>
        public void AddError(Error error)
        {
            m_observers.AddError(error);
            ErrorAdded?.Invoke(this, error);
        }

        public void AddUncategorisedDevice(UncategorisedDevice unknown)
        {
            m_observers.AddUncategorisedDevice(unknown);
            UncategorisedDeviceFound?.Invoke(this, unknown);
        }


        public void AddWarning(Warning warning)
        {
            m_observers.AddWarning(warning);
            WarningAdded?.Invoke(this, warning);
        }

        public void RemoveError(Error error)
        {
            m_observers.RemoveError(error);
            ErrorRemoved?.Invoke(this, error);
        }

        public void RemoveUncategorisedDevice(UncategorisedDevice unknown)
        {
            m_observers.RemoveUncategorisedDevice(unknown);
            UncategorisedDeviceRemoved?.Invoke(this, unknown);
        }

        public void RemoveWarning(Warning warning)
        {
            m_observers.RemoveWarning(warning);
            WarningRemoved?.Invoke(this, warning);
        }

        /// <summary>
        /// Returns false and replays nothing when the observer list rejects the observer. Otherwise
        /// it sends the observer all existing errors, then warnings, then devices.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            if (m_observers.Add(observer))
            {
                foreach (Error error in Errors)
                {
                    observer.AddError(error);
                }
                foreach (Warning warning in Warnings)
                {
                    observer.AddWarning(warning);
                }
                foreach (UncategorisedDevice device in Devices)
                {
                    observer.AddUncategorisedDevice(device);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the inner tracker is told to clear; this method itself notifies no observers and
        /// raises no Removed events.
        /// </summary>
        public void Clear()
        {
            m_tracker.Clear();
        }
    }
}
