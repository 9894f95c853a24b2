namespace Melnotro.SupplyChain.Views
{
    /// <summary>
    /// How much a shown value needs the user's attention. A larger value is worse, so the worst of
    /// several levels is their maximum.
    /// </summary>
    public enum AttentionLevel
    {
        None,
        Good,
        Info,
        Neutral,
        Unknown,
        Attention,
        Warning,
        Error,
        Critical,
        Comment
    }

    public enum RiskLevel
    {
        Low,
        Medium,
        High
    }

    /// <summary>
    /// Who set the rank of a part choice.
    /// </summary>
    public enum RankMode
    {
        System,
        SystemController,
        User
    }

    public enum ProductPhotoSize
    {
        Size0,
        S,
        M,
        L
    }
}
