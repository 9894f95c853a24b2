/*
 * A filter whose range can be reset with one call.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters
{
    public interface IRangeFilter
    {
        void ResetRange();
    }
}
