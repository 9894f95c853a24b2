/*
 * Holds one shared string constant, the text Performance, for other code.
 */
namespace RT_PerformanceAnalytics
{
    /// <summary> Constants </summary>
    public class Consts
    {
        public const string cPerformance = "Performance";
    }
}
