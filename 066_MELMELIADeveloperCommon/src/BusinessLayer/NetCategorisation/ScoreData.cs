/*
 * Bundles one category's score with its supporting evidence; Null gives no match, false flags and
 * zero score.
 */
using JetBrains.Annotations;

namespace MELMELIA.DeveloperCommon.BusinessLayer.NetCategorisation
{
    [PublicAPI]
    public readonly record struct ScoreData(NetNameRegexMatch NameMatch, bool IsLinked, bool SuggestedByComponent, float Score)
    {
        public static ScoreData Null { get; } = new (NetNameRegexMatch.Null, false, false, 0.0F);
    }
}
