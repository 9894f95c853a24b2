namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>What a suggested device is assigned as; Unknown is a row with no typed choice.</summary>
    public enum AssignAsType
    {
        Unknown,
        Logic,
        Passive,
        Test,
        Unfitted,
        Ignored,
    }

    public static class AssignAsTypeExtensions
    {
        /// <summary>The suggestion kind that rebuilds a row for this assignment.</summary>
        public static SuggestedDeviceType GetSuggestionType(this AssignAsType type)
        {
            switch (type)
            {
                case AssignAsType.Logic: return SuggestedDeviceType.OnlyLogic;
                case AssignAsType.Passive: return SuggestedDeviceType.OnlyPassive;
                case AssignAsType.Test: return SuggestedDeviceType.OnlyTest;
                case AssignAsType.Unfitted: return SuggestedDeviceType.OnlyUnfitted;
                case AssignAsType.Ignored: return SuggestedDeviceType.OnlyIgnored;
                default: return SuggestedDeviceType.None;
            }
        }
    }
}
