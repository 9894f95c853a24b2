/*
 * Holds a net's scores for the power, ground and termination-reference categories, and decides
 * whether one category clearly wins or the net needs review. GetScores rotates the three scores so
 * the requested category comes first. IsSuggestedNet and ShouldReview both build on that ordering.
 */
using JetBrains.Annotations;

namespace MELMELIA.DeveloperCommon.BusinessLayer.NetCategorisation
{
    [PublicAPI]
    public record NetScores(MELMELIA.Common.NetDescriptor Net, int CapacitorCount, ScoreData Power, ScoreData Ground, ScoreData TermRef)
    {
        public bool IsSuggestedNet(MELMELIA.ProjectClasses.PowerNetType type)
        {
            (float pscore, float gscore, float tscore) = GetScores(type);

            // The lead must be strict, so a tie suggests nothing: with scores 0.5, 0.5 and 0.2,
            // neither tied category is suggested.
            return pscore > gscore && pscore > tscore;
        }
        
        
        public bool ShouldReview()
        {
            bool AreEqual(MELMELIA.ProjectClasses.PowerNetType type)
            {
                (float pscore, float gscore, float tscore) = GetScores(type);

                // Thanks to the rotation, the three checks cover every tied pair. For example,
                // Power 0.4, Ground 0.4 and TermRef 0.2 pass the Power check.
                return pscore > 0.1f && pscore == gscore && gscore >= tscore;
            }

            bool isClose = AreEqual(MELMELIA.ProjectClasses.PowerNetType.Power) || AreEqual(MELMELIA.ProjectClasses.PowerNetType.Ground) || AreEqual(MELMELIA.ProjectClasses.PowerNetType.TermRef);
            bool isLinked = Power.IsLinked || Ground.IsLinked || TermRef.IsLinked;
            bool hasMatch = Power.NameMatch.HasMatch || Ground.NameMatch.HasMatch || TermRef.NameMatch.HasMatch;
            bool suggestedByComponent = Power.SuggestedByComponent || Ground.SuggestedByComponent || TermRef.SuggestedByComponent;

            // A tie alone is not enough. It also needs more than one capacitor, or a link, name
            // match or component suggestion in any category.
            return isClose && (CapacitorCount > 1 || isLinked || hasMatch || suggestedByComponent);
        }

        private (float, float, float) GetScores(MELMELIA.ProjectClasses.PowerNetType type)
        {
            switch (type)
            {
                case MELMELIA.ProjectClasses.PowerNetType.Power:
                    return (Power.Score, Ground.Score, TermRef.Score);

                case MELMELIA.ProjectClasses.PowerNetType.Ground:
                    return (Ground.Score, TermRef.Score, Power.Score);

                case MELMELIA.ProjectClasses.PowerNetType.TermRef:
                    return (TermRef.Score, Power.Score, Ground.Score);

                default:
                    // For any other type, all three scores are zero, so neither check can succeed.
                    return (0, 0, 0);
            }
        }
        
        public static NetScores Null { get; } = new(new MELMELIA.Common.NetDescriptor("", ""), 0, ScoreData.Null,
            ScoreData.Null, ScoreData.Null);
    }
}
