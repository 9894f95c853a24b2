using System;

namespace MELMELIA.ProjectClasses.Profiles
{
    /// <summary>
    /// EventArgs for the event raised after changing the selected profile
    /// </summary>
    public class SelectedProfileNameChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Old profile
        /// </summary>
        public string PreviousSelection { get; }
        /// <summary>
        /// New profile
        /// </summary>
        public string NewSelection { get; }

        /// <summary>
        /// Default .ctor
        /// </summary>
        public SelectedProfileNameChangedEventArgs(string oldProfile, string newProfile)
        {
            // Both names are stored exactly as passed, with no null or equality check, so handlers
            // must cope with null and with the old and new names being equal.
            PreviousSelection = oldProfile;
            // The properties are get-only, so these values cannot change after the event is
            // raised.
            NewSelection = newProfile;
        }
    }
}
