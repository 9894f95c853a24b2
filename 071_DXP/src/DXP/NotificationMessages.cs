namespace DXP
{
    /// <summary>
    /// Document notification codes under the names the plug-ins send them by.
    /// </summary>
    public static class AppSystemNotification
    {
        /// <summary>A document was created: all documents are told of it.</summary>
        public const int NOTIFY_ALL_DOCS = NotificationCode.DocumentNotificationCode.DocumentCreated;

        /// <summary>A document is being destroyed.</summary>
        public const int DOCUMENT_DESTROY = NotificationCode.DocumentNotificationCode.DocumentClosed;
    }

    /// <summary>
    /// View notification codes under the names the plug-ins send them by.
    /// </summary>
    public static class ViewNotificationMessage
    {
        /// <summary>What the view shows changed (e.g. its selection): the host updates what depends on it, such as command states and panels.</summary>
        public const int SERVER_OPERATION_REQUIRED = NotificationCode.ViewNotificationCode.RefreshNavigationPanels;
    }
}
