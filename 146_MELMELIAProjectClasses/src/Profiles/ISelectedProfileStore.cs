using System;

namespace MELMELIA.ProjectClasses.Profiles
{
    /// <summary>
    /// Keeps the name of the profile selected for a job (such as the debug connection test) and tells
    /// when it changes.
    /// </summary>
    public interface ISelectedProfileStore
    {
        string SelectedProfileName { get; set; }

        event EventHandler<SelectedProfileNameChangedEventArgs> SelectedProfileNameChanged;
    }
}
