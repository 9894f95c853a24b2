namespace PartSource.Interface.Data
{
    /// <summary>
    /// Stored numerically, so existing values must not be renumbered.
    /// </summary>
    public enum PartChoiceType
    {
        /// <summary>
        /// The alnevio
        /// </summary>
        Alnevio = 1,
        /// <summary>
        /// The odbc internal unique identifier
        /// </summary>
        OdbcInternalId = 2,
        /// <summary>
        /// The odbc MPN
        /// </summary>
        OdbcMpn = 3,
        /// <summary>
        /// The unlinked MPN
        /// </summary>
        UnlinkedMpn = 4 //Aka. USER_MPN_LINK
    }
}
