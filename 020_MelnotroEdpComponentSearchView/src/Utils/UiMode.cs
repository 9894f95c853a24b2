namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    /// <summary>
    /// Used to persist UI info from one time to an other (e.g. compact is last open but not first time when some xml is missing)
    /// </summary>
    public enum UiMode
    {
        /// <summary>
        /// The values are persisted, so changing members affects settings saved earlier.
        /// </summary>
        Normal,
        Compact,
        Modal,
        Standard = Normal,
    }
}
