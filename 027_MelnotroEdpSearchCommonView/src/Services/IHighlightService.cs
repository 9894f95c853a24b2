/*
 * Holds a highlight text that can be set or cleared.
 */
namespace Melnotro.Edp.Search.Common.View.Services
{
    public interface IHighlightService
    {
        void SetText(string text);

        void Clear();
    }
}
