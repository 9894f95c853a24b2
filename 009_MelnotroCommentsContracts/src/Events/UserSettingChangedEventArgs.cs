using System;

namespace Melnotro.Comments.Contracts.Events
{
    /// <summary>
    /// A changed setting and its value as text, ready to send on.
    /// </summary>
    public class UserSettingChangedEventArgs : EventArgs
    {
        public UserSettingChangedEventArgs(string settingName, string value, bool saveOnServer)
        {
            SettingName = settingName;
            Value = value;
            SaveOnServer = saveOnServer;
        }

        public string SettingName { get; }

        public string Value { get; }

        /// <summary>
        /// Gets the flag to determine whether we should save on server.
        /// </summary>
        public bool SaveOnServer { get;}
    }
}
