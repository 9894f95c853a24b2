namespace Melnotro.VersionControl.Contracts.Interfaces.History
{
    /// <summary>
    /// One item in the comment history.
    /// </summary>
    /// <remarks>
    /// Create one instance of this class.
    /// </remarks>
    public interface ICommentHistoryItem
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <returns>
        /// The identifier.
        /// </returns>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the full name.
        /// </summary>
        /// <returns>
        /// The full name in source control repository.
        /// </returns>
        string FullName { get; set; }

        /// <summary>
        /// Get the value, which is the comment.
        /// </summary>
        /// <returns>
        /// The value.
        /// </returns>
        string Value { get; }

        /// <summary>
        /// Get the value to be shown in the menu. This may be shortened with ellipsis in the middle to make it fit.
        /// </summary>
        /// <returns>
        /// The display value with ellipsis.
        /// </returns>
        string DisplayValue { get; }
    }
}
