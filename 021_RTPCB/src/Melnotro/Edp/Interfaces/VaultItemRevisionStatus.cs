namespace Melnotro.Edp.Interfaces
{
    /// <summary>
    /// Plain int enum; the two last values separate a revision that does not apply from one whose
    /// status cannot be determined.
    /// </summary>
    public enum VaultItemRevisionStatus
    {
        /// <summary>
        /// Item is up to date
        /// </summary>
        UpToDate,

        /// <summary>
        /// Item is out of date
        /// </summary>
        OutOfDate,

        /// <summary>
        /// Revision is not applicable
        /// </summary>
        Unapplicable,

        /// <summary>
        /// Revision is unknown for the current setup
        /// </summary>
        Unknown,
        // Names the callers use for these members.
        Latest = 4,
        NotApplicable = 5,
        NotFound = 6,
        Obsoleted = 7,
    }
}
