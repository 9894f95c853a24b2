/*
 * Helpers for the CoverageSourceType flags: one tests for either XJEase test kind, the other for
 * any shared bit.
 */
namespace MELMELIA.NetClasses
{
    public static class CoverageSourceTypeExtensions
    {
        public static bool IsXJEaseTestOrMax(this CoverageSourceType type)
        {
            return type == CoverageSourceType.XJEaseTestMax || type == CoverageSourceType.XJEaseTest;
        }

        public static bool HasSource(this CoverageSourceType source, CoverageSourceType typeToFind)
        {
            return (source & typeToFind) != 0;
        }
    }
}
