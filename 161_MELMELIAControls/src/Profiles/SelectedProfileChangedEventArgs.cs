/*
 * Carries the profile involved in a selection change and a flag telling whether a user made it,
 * both fixed at construction.
 */
using System;
using System.Windows.Forms;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Controls.Profiles
{
    public class SelectedProfileChangedEventArgs : EventArgs
    {
        public Profile Profile { get; }

        public bool IsUserChange { get; }

        /// <summary>
        /// Treats the change as a user change when no flag is given.
        /// </summary>
        public SelectedProfileChangedEventArgs(Profile profile) : this(profile, isUserChange: true)
        {
        }
        public SelectedProfileChangedEventArgs(Profile profile, bool isUserChange)
        {
            Profile = profile;
            IsUserChange = isUserChange;
        }
    }
}
