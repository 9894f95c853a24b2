/*
 * Small helpers for the priority code. AsObject casts an interface to its concrete class to reach
 * setters the interface lacks, and throws InvalidCastException for any other implementation.
 * ZeroToMax maps zero, negative or NaN values to the type's maximum so missing values sort last.
 * NoBest treats Best as Ok.
 */
using Melnotro.ActiveBOM.Catalog;

namespace Melnotro.ActiveBOM.Solutions
{
    public static class Extensions
    {
        internal static PrioritySolution AsObject(this IPrioritySolution solution)
        {
            return (PrioritySolution) solution;
        }

        internal static PriorityPartChoice AsObject(this IPriorityPartChoice partChoice)
        {
            return (PriorityPartChoice) partChoice;
        }

        internal static int ZeroToMax(this int number)
        {
            return number <= 0 ? int.MaxValue : number;
        }

        internal static double ZeroToMax(this double number)
        {
            return number > 0 ? number : double.MaxValue;
        }

        internal static BomPartChoiceRiskLevel NoBest(this BomPartChoiceRiskLevel riskLevel)
        {
            return riskLevel == BomPartChoiceRiskLevel.Best ? BomPartChoiceRiskLevel.Ok : riskLevel;
        }
    }
}
