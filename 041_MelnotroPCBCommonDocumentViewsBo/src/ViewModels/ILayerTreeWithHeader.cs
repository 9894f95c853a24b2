/*
 * Tree element that exposes a single read-only header string.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface ILayerTreeWithHeader
    {
        string Header { get; }
    }
}
