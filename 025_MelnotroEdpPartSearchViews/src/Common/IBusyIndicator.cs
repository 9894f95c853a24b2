/*
 * Exposes a settable IsBusy flag that owners can raise and clear.
 */
namespace Melnotro.Edp.PartSearch.Views.Common
{
    public interface IBusyIndicator
    {
        bool IsBusy { get; set; }
    }
}
