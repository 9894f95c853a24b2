namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// Which notifications a user gets; lowercase names are kept as declared.
    /// </summary>
    public enum NotificationsFilter
    {
        all,
        my,
        none,
        // The same choices under the names the data provider (010) and the UI (012) use.
        AllInboundComments = all,
        FollowingProject = my
    }
}
