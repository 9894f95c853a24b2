/*
 * Plain data holders for lookup lists: one pairs a mechanical layer kind with a display name and a
 * pair state, the other pairs a layer pair kind with a display name.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration
{
    public class MechanicalLayerKindLookupItem
    {
        public RT_PCB.TMechanicalLayerKind LayerKind { get; set; }
        public string LayerKindName { get; set; }
        public LayerPairState PairState { get; set; }
    }

    public class LayerPairKindLookupItem
    {
        public RT_PCB.TMechanicalLayerPairKind PairKind { get; set; }
        public string PairKindName { get; set; }

    }
}
