/*
 * Tree header element that adds a string Identity to the inherited Header.
 */
using Melnotro.PCB.Common.DocumentViews;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface IGroupLayerCollection : ILayerTreeWithHeader
    {
        string Identity { get; }
    }
}
