namespace Melnotro.Sch.SignalCreator.Model
{
    /// <summary>
    /// Selects whether compilation uses physical or logical designators.
    /// </summary>
    public enum CompilationType
    {
        ePhysical,
        eLogical,
        // Names the callers use for these members.
        Physical = ePhysical,
        Logical = eLogical,
        Default = ePhysical,
        DesignObject = eLogical,
    }
}
