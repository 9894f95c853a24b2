namespace VCS
{
    /// <summary>
    /// Codes of the host's version control notifications that DXP.NotificationCode.VCSNotificationCode does not list.
    /// </summary>
    public enum VCSNotificationCode
    {
        /// <summary>
        /// Files of all open views were modified by version control (e.g. an update of a library repository).
        /// </summary>
        AllViewsModifiedNotification = 20,
    }
}
