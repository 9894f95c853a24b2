/*
 * Comparison kinds: equal to, less than, or greater than.
 */
namespace Melnotro.Edp.Search.Common.View.Converters
{
    public enum Statement
    {
        Equal,
        Less,
        More
    }
}
