namespace VaultExplorer.Common.RevisionAspects
{
    /// <summary>
    /// The explorer's revision details frame: it shows each aspect's summary line.
    /// </summary>
    public interface IRevisionDetailsFrame
    {
        void SetOnSummaryFrame_RetrievingAspectSummary(string aspectName);
        void SetOnSummaryFrame_UpdateAspectSummary(string aspectName);
    }

    /// <summary>
    /// What the explorer asks of a revision aspect (a pane of a revision's details).
    /// </summary>
    public interface IRevisionAspect
    {
        string AspectName { get; set; }
        IRevisionDetailsFrame RevisionDetailsFrame { get; set; }
        void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision);
        string GetSummaryString();
    }
}
