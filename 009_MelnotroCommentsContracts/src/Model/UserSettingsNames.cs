/*
 * String keys for named user settings. Because they are constants, their values are compiled into
 * callers, so a changed value only takes effect after callers are rebuilt.
 */
namespace Melnotro.Comments.Contracts.Model
{
    public static class UserSettingsNames
    {
        public const string UserFrom = "UserFrom";
        public const string CurrentDocumentOnly = "CurrentDocumentOnly";
        public const string UnresolvedOnly = "UnresolvedOnly";
        public const string NotificationType = "NotificationType";
        public const string FilterEnabled = "FilterEnabled";
    }
}
