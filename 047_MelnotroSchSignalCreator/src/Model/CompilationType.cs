namespace Melnotro.Sch.SignalCreator.Model
{
    /// <summary>
    /// Selects whether compilation uses physical or logical designators.
    /// </summary>
    public enum CompilationType
    {
        ePhysical,
        eLogical
    }
}
