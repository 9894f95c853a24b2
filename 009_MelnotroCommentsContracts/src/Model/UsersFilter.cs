namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// Whose comments the filter shows; lowercase names are kept as declared.
    /// </summary>
    public enum UsersFilter
    {
        all,
        my,
        from,
        // The same choices under the names the data provider (010) and the UI (012) use; no user filter is "all".
        AnyUser = all,
        None = all,
        All = all,
        Me = my,
        AnotherUser = from,
        Custom = from
    }
}
