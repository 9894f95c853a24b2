namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    /// <summary>
    /// Представляет список ресурсов, в сторону которых следует распространить
    /// события изменения сквозной нумерации.
    /// </summary>
    public enum CrossProbeDirection
    {
        /// <summary>
        /// PCB.
        /// </summary>
        PCB,

        /// <summary>
        /// SCH.
        /// </summary>
        SCH,

        /// <summary>
        /// MBSystem.
        /// </summary>
        MBS,

        /// <summary>
        /// MBAssembly.
        /// </summary>
        MBA,

        SCH_LIB,

        PCB_LIB,
    }
}
