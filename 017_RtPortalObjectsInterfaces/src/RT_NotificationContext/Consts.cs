/*
 * Gives the key names under which notification values are stored, plus the character that
 * separates several values in one entry.
 */
namespace RT_NotificationContext
{
    public class Consts
    {
        /// <summary>
        /// This is a single character, so a value that itself contains ';' is split at that point.
        /// </summary>
        public const char cNotificationValueDelimiter = ';';

        public const string cNotificationGuid = "NotificationGuid";
        /// <summary>
        /// Plural key, separate from the singular cNotificationGuid above.
        /// </summary>
        public const string cNotificationGuids = "NotificationGuids";
        public const string cNotificationType = "Type";
        public const string cNotificationCode = "Code";
        public const string cPreferencesServerName = "PreferencesServerName";
        public const string cPreferencesPageName = "PreferencesPageName";
        public const string cDocumentOpenDocumentId = "OpenDocumentId";
        public const string cDocumentNotificationFileName = "FileName";
        public const string cDocumentNotificationOldFileName = "OldFileName";
    }
}
