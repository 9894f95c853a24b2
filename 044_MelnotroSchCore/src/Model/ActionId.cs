namespace Melnotro.Sch.Core.Model
{
    /// <summary>
    /// Identifies a compilation callback so unique registration can avoid duplicates.
    /// </summary>
    public enum ActionId
    {
        eCommonAction = 0,
        // Name the callers use for this member.
        None = eCommonAction,
        eStructureChanged = 1,
        eUniqueIdsFixesMessage = 2
    };
}
