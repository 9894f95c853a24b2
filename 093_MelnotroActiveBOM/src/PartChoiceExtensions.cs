namespace Melnotro.ActiveBOM
{
    using Melnotro.ActiveBOM.Catalog;

    public static class PartChoiceExtensions
    {
        /// <summary>Whether the user entered the part choice by hand (a manual solution).</summary>
        public static bool IsManual(this IActiveBomPartChoice partChoice) => partChoice.PartChoiceType == BomPartChoiceType.Manual;
    }
}
