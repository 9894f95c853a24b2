namespace MELMELIA.Common
{
    /// <summary>The MELMELIA applications, as named by help topics and message box settings.</summary>
    public enum AppId
    {
        None,
        NotSet,
        Dft,
        Assembler,
        Developer,
        MelnotroAssistant,
        XJAnalyser,
        XJControl,
        XJDTest,
        XJDeveloper,
        XJEase,
        XJLink,
        XJMulti,
        XJPlan,
        XJRun,
        XJTEase,
        XJtract,
    }
}
