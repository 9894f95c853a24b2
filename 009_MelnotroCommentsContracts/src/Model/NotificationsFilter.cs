namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// Which notifications a user gets; lowercase names are kept as declared.
    /// </summary>
    public enum NotificationsFilter
    {
        all,
        my,
        none
    }
}
