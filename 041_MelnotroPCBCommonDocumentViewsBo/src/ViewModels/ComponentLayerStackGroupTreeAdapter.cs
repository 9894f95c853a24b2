/*
 * Models one group of component layers, each with a top and a bottom side, and turns group-wide
 * checkbox assignments into visibility changes on those sides. Each setter brackets its work with
 * the board's postpone and commit calls. Before forcing sides on from a mixed state it saves that
 * state under a named key, and it restores the saved state when a later assignment finds every
 * enabled side hidden. The read-only flags decide the value applied: while any enabled side is
 * hidden, an assignment turns sides on whatever value is given.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    /// <summary>
    /// Used as a dictionary key; the default struct equality compares both Identity and Name.
    /// </summary>
    public struct LayerGroupInfo
    {
        public LayerGroupInfo(string identity, string name)
        {
            Identity = identity;
            Name = name;
        }

        public string Identity { get; }
        public string Name { get; }
    }

    public class ComponentLayerStackGroupTreeAdapter
        : LayerCollectionTreeAdapter, IGroupLayerCollection, ILayerTreeWithHeader
    {
        private readonly BoardConfigurationViewModel board;
        public ComponentLayerStackGroupTreeAdapter(BoardConfigurationViewModel board, IEnumerable<ComponentLayerViewModel> componentLayers, LayerGroupInfo groupInfo)
        {
            // Copies the layers, so later changes to the source collection are not seen here; the
            // source adapter rebuilds its groups instead.
            Layers = componentLayers.ToList();
            this.CollectionType = CollectionType.ComponentLayer;
            this.Header = groupInfo.Name;
            this.Identity = groupInfo.Identity;
            this.board = board;
        }

        protected IEnumerable<ComponentLayerViewModel> ComponentLayers => Layers.OfType<ComponentLayerViewModel>();
        public string Header { get; }

        public string Identity { get; }

        public bool AreAnyGroupComponentLayersVisible
        {
            get { return AreAnyGroupComponentTopLayersVisible || AreAnyGroupComponentBottomLayersVisible; }
            set
            {
                board.PostponeBoardRefreshAndModify();

                // Read before any change, so the restore decision below reflects the state the
                // user acted on.
                var areTopBottomVisible = AreAnyGroupComponentLayersVisible;

                var layers =
                   ComponentLayers.Where(x => x.Top.IsEnabled).Select(x => x.Top)
                       .Union<ILayerViewModel>(ComponentLayers.Where(x => x.Bottom.IsEnabled).Select(x => x.Bottom)).ToArray();
                // True when the enabled top sides agree, the enabled bottom sides agree, and the
                // two sides also agree with each other.
                var uniformVisibility = AreGroupComponentBottomLayerSameState &&
                    AreGroupComponentTopLayerSameState && (layers.All(x => x.IsVisible) || layers.All(x => !x.IsVisible));
                if (!uniformVisibility)
                    board.StoreCurrentStateOfLayerVisibility("ComponentLayers", layers);

                // While any enabled side is hidden this is true regardless of value; it also sets
                // disabled sides, unlike the per-side setters when hiding.
                SetGroupComponentLayersVisible(!AreGroupComponentLayersVisibilityDefined || value);

                // Nothing enabled was visible and all sides agreed, so the mix previously stored
                // under this key is put back over the all-on state.
                if (!areTopBottomVisible && uniformVisibility)
                    board.RestoreCurrentStateOfLayerVisibility("ComponentLayers", layers);

                board.CommitBoardRefreshAndModify();

                RaisePropertyChanged("AreAnyGroupComponentLayersVisible");
            }
        }

        public bool AreAnyGroupComponentTopLayersVisible
        {
            get { return ComponentLayers.Any(componentLayer => componentLayer.Top.IsVisible && componentLayer.Top.IsEnabled); }
            set
            {
                board.PostponeBoardRefreshAndModify();

                var areAnyVisible = AreAnyGroupComponentTopLayersVisible;
                var isUniform = AreGroupComponentTopLayerSameState;
                // Example: enabled tops A shown, B hidden. Any assignment gives true because not
                // all are shown, so it stores the A/B mix and shows both. Assigning false then
                // hides both. Assigning true next finds none shown and a uniform state, shows
                // both, then restores the stored mix: A shown, B hidden.
                var topValue = !AreGroupComponentTopLayersVisibilityDefined || value;

                if (!isUniform)
                    board.StoreCurrentStateOfLayerVisibility("ComponentLayersTop", ComponentLayers.Select(x => x.Top));

                foreach (var componentLayer in ComponentLayers)
                {
                    // Showing applies to disabled tops too; hiding touches only enabled ones.
                    if (topValue || componentLayer.Top.IsEnabled)
                        componentLayer.Top.IsVisible = topValue;
                }

                if (!areAnyVisible && isUniform)
                    board.RestoreCurrentStateOfLayerVisibility("ComponentLayersTop", ComponentLayers.Select(x => x.Top));

                board.CommitBoardRefreshAndModify();

                // Only this property's name is raised; the combined and bottom flags are not
                // raised here.
                RaisePropertyChanged("AreAnyGroupComponentTopLayersVisible");
            }
        }

        public bool AreAnyGroupComponentBottomLayersVisible
        {
            get { return ComponentLayers.Any(componentLayer => componentLayer.Bottom.IsVisible && componentLayer.Bottom.IsEnabled); }
            set
            {
                board.PostponeBoardRefreshAndModify();

                var areAnyVisible = AreAnyGroupComponentBottomLayersVisible;
                var isUniform = AreGroupComponentBottomLayerSameState;
                // Mirrors the top setter, with its own stored key so top and bottom snapshots do
                // not overwrite each other.
                var bottomValue = !AreGroupComponentBottomLayersVisibilityDefined || value;

                if (!isUniform)
                    board.StoreCurrentStateOfLayerVisibility("ComponentLayersBottom", ComponentLayers.Select(x => x.Bottom));

                foreach (var componentLayer in ComponentLayers)
                {
                    if (bottomValue || componentLayer.Bottom.IsEnabled)
                        componentLayer.Bottom.IsVisible = bottomValue;
                }

                if (!areAnyVisible && isUniform)
                    board.RestoreCurrentStateOfLayerVisibility("ComponentLayersBottom", ComponentLayers.Select(x => x.Bottom));

                board.CommitBoardRefreshAndModify();

                RaisePropertyChanged("AreAnyGroupComponentBottomLayersVisible");
            }
        }

        public bool AreGroupComponentLayersVisibilityDefined
        {
            get { return AreGroupComponentTopLayersVisibilityDefined && AreGroupComponentBottomLayersVisibilityDefined; }
        }

        public bool AreGroupComponentTopLayersVisibilityDefined
        {
						// True when there are no enabled tops, since All over an empty sequence is
						// true.
						get { return ComponentLayers.Where(x => x.Top.IsEnabled).All(component => component.Top.IsVisible); }
        }

        public bool AreGroupComponentTopLayerSameState
        {
            get
            {
                var componentLayers = ComponentLayers.Where(x => x.Top.IsEnabled).ToArray();
                // Either all enabled tops are shown or all are hidden; an empty set counts as the
                // same state.
                if (!componentLayers.All(componentLayer => componentLayer.Top.IsVisible))
                    return componentLayers.All(componentLayer => !componentLayer.Top.IsVisible);
                return true;
            }
        }

        public bool AreGroupComponentBottomLayersVisibilityDefined
        {
						get { return ComponentLayers.Where(x => x.Bottom.IsEnabled).All(component => component.Bottom.IsVisible); }
        }

        public bool AreGroupComponentBottomLayerSameState
        {
            get
            {
                var componentLayers = ComponentLayers.Where(x => x.Bottom.IsEnabled).ToArray();
                if (!componentLayers.All(componentLayer => componentLayer.Bottom.IsVisible))
                    return componentLayers.All(componentLayer => !componentLayer.Bottom.IsVisible);
                return true;
            }
        }

        /// <summary>
        /// Sets both sides of every layer, enabled or not.
        /// </summary>
        private void SetGroupComponentLayersVisible(bool value)
        {
            foreach (var componentLayer in ComponentLayers)
            {
                componentLayer.Top.IsVisible = value;
                componentLayer.Bottom.IsVisible = value;
            }
        }
    }
}
