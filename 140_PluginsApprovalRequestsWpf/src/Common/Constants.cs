namespace Plugins.ApprovalRequests.Wpf.Common
{
    /// <summary>
    /// The constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The display name.
        /// </summary>
        public const string CApprovalRequestsDisplayName = @"Approval Requests";

        /// <summary>
        /// The description of plugin.
        /// </summary>
        public const string CApprovalRequestsDescription = @"Description of current Approval Requests";

        /// <summary>
        /// The plugin's settings name.
        /// </summary>
        public const string CCurrentFolderName = "CurrentFolderName";

        /// <summary>
        /// The plugin GUID.
        /// </summary>
        public const string CApprovalRequestsGuid = "49E78819-75D2-411B-AFA4-61BE416BD246";
    }
}
