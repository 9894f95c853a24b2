/*
 * A static relay lets any code announce that errors, warnings or uncategorised devices were added
 * or removed, and lets listeners subscribe to those announcements. Nothing is stored, so a
 * subscriber hears only about items raised after it subscribed.
 */
using System;
using MELMELIA.Errors;

namespace MELMELIA.Common
{
    public static class CircuitError
    {
        /// <summary>
        /// Static events keep their handlers for the life of the process, so a subscriber stays
        /// reachable until it unsubscribes.
        /// </summary>
        public static event Action<Error> OnErrorAdded;
        public static event Action<Error> OnErrorRemoved;
        public static void AddError(Error e)
        {
            // With no subscribers the call does nothing, and the null check avoids invoking a null
            // delegate.
            if (OnErrorAdded != null)
            {
                OnErrorAdded(e);
            }
        }
        public static void RemoveError(Error e)
        {
            if (OnErrorRemoved != null)
            {
                OnErrorRemoved(e);
            }
        }
        public static event Action<Warning> OnWarningAdded;
        public static event Action<Warning> OnWarningRemoved;
        public static void AddWarning(Warning w)
        {
            if (OnWarningAdded != null)
            {
                OnWarningAdded(w);
            }
        }
        public static void RemoveWarning(Warning w)
        {
            if (OnWarningRemoved != null)
            {
                OnWarningRemoved(w);
            }
        }
        public static event Action<UncategorisedDevice> OnUncategorisedDeviceFound;
        public static event Action<UncategorisedDevice> OnUncategorisedDeviceRemoved;
        public static void AddUncategorisedDevice(UncategorisedDevice unknown)
        {
            if (OnUncategorisedDeviceFound != null)
            {
                OnUncategorisedDeviceFound(unknown);
            }
        }
        public static void RemoveUncategorisedDevice(UncategorisedDevice unknown)
        {
            if (OnUncategorisedDeviceRemoved != null)
            {
                OnUncategorisedDeviceRemoved(unknown);
            }
        }
    }
}
