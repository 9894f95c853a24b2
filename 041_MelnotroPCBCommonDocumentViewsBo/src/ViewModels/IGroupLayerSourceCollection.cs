/*
 * Lists layer groups, then returns the layer collection tree item for any one given group.
 */
using Melnotro.PCB.Common.DocumentViews.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface IGroupLayerSourceCollection
    {
        LayerGroupInfo[] GetGroups();

        ILayerCollectionTreeItem GetLayersForGroup(LayerGroupInfo groupInfo);
    }
}
