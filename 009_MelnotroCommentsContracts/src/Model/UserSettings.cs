/*
 * Comment filter and notification settings for the user. Each filter setter stores its value and
 * then raises UserSettingChanged with a setting name and a string form of the value, unless
 * SuppressRaiseEvent is set.
 */
using Melnotro.Comments.Contracts.Events;
using System;
using System.Linq;

namespace Melnotro.Comments.Contracts.Model
{
    public class UserSettings
    {
        /// <summary>
        /// UnresolvedOnly starts as true and NotificationFrom starts at NotificationsFilter.my, and
        /// no event is raised for either default.
        /// </summary>
        private bool unresolvedOnly = true;
        private UsersFilter userFrom;
        private bool currentDocumentOnly;
        private string userFromID;
        private NotificationsFilter notificationsFrom = NotificationsFilter.my;
        private bool isFilterEnabled;

        /// <summary>
        /// Fires everytime a user setting changed.
        /// </summary>
        public event EventHandler<UserSettingChangedEventArgs> UserSettingChanged;

        public UsersFilter UserFrom
        {
            get { return userFrom; }
            set
            {
                userFrom = value;
                RaiseUserFromChanged();
            }
        }

        public string UserFromID
        {
            get { return userFromID; }
            set
            {
                userFromID = value;
                RaiseUserFromChanged();
            }
        }

        /// <summary>
        /// Whenever the filter is not UsersFilter.from, the stored id is cleared, so set UserFrom
        /// to from before setting UserFromID, or the id is wiped. Example: UserFrom = from with
        /// UserFromID = "u1" raises "from:u1", while any other filter raises its name followed by a
        /// bare colon.
        /// </summary>
        private void RaiseUserFromChanged()
        {
            if (userFrom != UsersFilter.from)
            {
                userFromID = String.Empty;
            }
            RaiseUserSettingChanged(nameof(UserFrom), $"{userFrom}:{userFromID}");
        }

        public bool CurrentDocumentOnly
        {
            get { return currentDocumentOnly; }
            set
            {
                currentDocumentOnly = value;
                // Booleans are sent as "1" or "0" through Convert.ToInt32.
                RaiseUserSettingChanged(nameof(CurrentDocumentOnly), Convert.ToInt32(value).ToString());
            }
        }

        public bool UnresolvedOnly
        {
            get { return unresolvedOnly; }
            set
            {
                unresolvedOnly = value;
                RaiseUserSettingChanged(nameof(UnresolvedOnly), Convert.ToInt32(value).ToString());
            }
        }
        /// <summary>
        /// Gets or sets whether setting change events are suppressed.
        /// </summary>
        public bool SuppressRaiseEvent { get; set; }

        public NotificationsFilter NotificationFrom
        {
            get { return notificationsFrom; }
            set
            {
                notificationsFrom = value;
                // Sent under the name NotificationType, with the enum's integer value rather than
                // its name.
                RaiseUserSettingChanged("NotificationType", ((int)value).ToString());
            }
        }

        public bool IsFilterEnabled
        {
            get { return isFilterEnabled; }
            set
            {
                isFilterEnabled = value;
                // Unlike the other setters, this one sends "True" or "False" and passes
                // saveOnServer as false.
                RaiseUserSettingChanged("FilterEnabled", value.ToString(), false);
            }
        }

        private void RaiseUserSettingChanged(string setting, string value, bool saveOnServer =true)
        {
            // Suppression skips only the event; the setter has already changed the field.
            if (!SuppressRaiseEvent)
            {
                UserSettingChanged?.Invoke(this, new UserSettingChangedEventArgs(setting, value, saveOnServer));
            }
        }
    }
}
