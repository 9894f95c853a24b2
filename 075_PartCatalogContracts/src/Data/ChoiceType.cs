namespace PartCatalog.Contracts.Data
{
    /// <summary>
    /// Values of PartChoice.Type: a choice linked to a part of the catalog's provider, or a
    /// manufacturer part number not linked to any part.
    /// </summary>
    public static class ChoiceType
    {
        public const int Local = 1;
        public const int Unlinked = 4;
    }
}
