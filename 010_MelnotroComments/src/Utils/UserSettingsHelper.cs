/*
 * Converts the user filter settings between a name/value string pair, a server DTO and a
 * UserSettings object. GetUserSettingDto builds the DTO for four known names and returns null for
 * any other name. ApplyUserSettings writes DTOs back into the settings with change events
 * suppressed for the whole batch.
 */
using System;
using System.Collections.Generic;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.DataProvider.Serialization.JSONs.UserSetting;
using Melnotro.Sdk.DxpAppServer.Contracts.Comments.DTO;
using Newtonsoft.Json;

namespace Melnotro.Comments.Utils
{
    internal static class UserSettingsHelper
    {
        public static DTOUserSetting GetUserSettingDto(string settingName, string settingValue)
        {
            var result = new DTOUserSetting {Name = settingName};

            switch (settingName)
            {
                case "UserFrom":
                    // The value is split as "id:userId", e.g. "AnyUser:42" gives Id "AnyUser" and
                    // UserId "42". Any later parts are ignored, and a value without a colon throws
                    // on the second index.
                    var splStrings = settingValue.Split(':');
                    var jsonUserFrom = new JSONUserSettingValueUserFrom {Id = splStrings[0], UserId = splStrings[1]};
                    result.Value = JsonConvert.SerializeObject(jsonUserFrom);
                    return result;

                case "NotificationType":
                case "UnresolvedOnly":
                case "CurrentDocumentOnly":
                    // These three names are stored unchanged as raw strings.
                    result.Value = settingValue;
                    return result;

                default:
                    return null;
            }
        }

        internal static void ApplyUserSettings(UserSettings settings, IEnumerable<DTOUserSetting> settingsDtos)
        {
            // This keeps the settings from raising a change per field while several fields are
            // assigned.
            settings.SuppressRaiseEvent = true;
            foreach (var setting in settingsDtos)
            {
                switch (setting.Name)
                {
                    case "UserFrom":
                        var jUserFromSetting = JsonConvert.DeserializeObject<JSONUserSettingValueUserFrom>(setting.Value);
                        UsersFilter userFrom;
                        // An Id that is not an enum name falls back to AnyUser.
                        settings.UserFrom = Enum.TryParse(jUserFromSetting.Id, out userFrom) ? userFrom : UsersFilter.AnyUser;
                        settings.UserFromID = jUserFromSetting.UserId;
                        break;
                    case "UnresolvedOnly":
                        // Any value except "0", including null, turns this on.
                        settings.UnresolvedOnly = !string.Equals(setting.Value, "0");
                        break;
                    case "CurrentDocumentOnly":
                        // Unlike UnresolvedOnly, only "1" turns this on.
                        settings.CurrentDocumentOnly = string.Equals(setting.Value, "1");
                        break;
                    case "NotificationType":
                        // An unknown value falls back to FollowingProject. DTOs with names not
                        // listed here are ignored.
                        settings.NotificationFrom = Enum.TryParse(setting.Value, out NotificationsFilter notificationFilter) ? notificationFilter : NotificationsFilter.FollowingProject;
                        break;
                }
            }

            settings.SuppressRaiseEvent = false;
        }
    }
}
