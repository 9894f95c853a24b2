namespace Melnotro.BOM.Validation
{
    /// <summary>
    /// Defines a minimalistic interface for a BOM check.
    /// </summary>
    public interface IBomCheck
    {
        /// <summary>
        /// Id of the check. Only so that it's not a display name.
        /// Display name can be changed at a later time for various reasons.
        /// </summary>
        string Id { get; }
        
        /// <summary>
        /// Some string to output to user.
        /// </summary>
        string DisplayName { get; }
    }
}
