using System;
using Melnotro.Comments.Contracts.Model;

namespace Melnotro.Comments.Contracts.Events
{
    /// <summary>
    /// Represents event data when a filter setting of the comments is changed.
    /// </summary>    
    public class FilterChangedEventArgs : EventArgs
    {
        public FilterChangedEventArgs(UserSettings settings, string settingNameChanged)
        {
            Settings = settings;
            SettingNameChanged = settingNameChanged;
        }

        public UserSettings Settings { get; }

        public string SettingNameChanged { get; }
    }
}
