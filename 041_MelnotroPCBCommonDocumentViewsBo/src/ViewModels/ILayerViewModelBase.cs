/*
 * Minimal layer view model that exposes only an unsigned model id.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface ILayerViewModelBase
    {
        uint ModelId { get; }
    }
}
