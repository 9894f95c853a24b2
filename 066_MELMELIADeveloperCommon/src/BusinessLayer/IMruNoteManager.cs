namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>The device notes used most recently, newest first.</summary>
    public interface IMruNoteManager
    {
        IEnumerable<string> MruNotes { get; }
    }
}
