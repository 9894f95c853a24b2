/*
 * A layer that exposes a read-only flag saying whether it is hidden.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface IFilterableLayer
    {
        bool IsHidden { get; }
    }
}
