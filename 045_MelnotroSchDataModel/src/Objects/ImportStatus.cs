namespace Melnotro.Sch.DataModel.Objects {
    using RT_SchDataModel;
    using Melnotro.Sch.DataModel.Interfaces;

    /// <summary>
    /// Tracks an import's run state. As the first member, eNotRun is the value of any
    /// default-initialised ImportStatus.
    /// </summary>
    public enum ImportStatus
    {
        eNotRun,
        eInProgress,
        eCompleted
    }
}
