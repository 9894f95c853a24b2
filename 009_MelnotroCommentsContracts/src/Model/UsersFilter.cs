namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// Whose comments the filter shows; lowercase names are kept as declared.
    /// </summary>
    public enum UsersFilter
    {
        all,
        my,
        from
    }
}
