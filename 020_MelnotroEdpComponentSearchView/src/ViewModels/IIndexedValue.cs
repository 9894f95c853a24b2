/*
 * Gives a value a settable integer position index.
 */
namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public interface IIndexedValue
    {
        int Index { get; set; }
    }
}
