/*
 * Lets suggestion entries state whether they may be selected.
 */
namespace Melnotro.Edp.PartSearch.Views.Common.Controls
{
    public interface ISuggestionItem
    {
        bool CanSelect { get; }
    }
}
