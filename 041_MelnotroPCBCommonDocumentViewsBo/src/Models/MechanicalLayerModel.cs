/*
 * Models mechanical layers on top of LayerModel, adding the mechanical layer kind, enabled state
 * and pair membership. Two factories list mechanical layers: one lists all layers in the category,
 * the other keeps only those the board reports as available. PairKind converts between a layer
 * kind and its top/bottom pair category, and when it is set, IsTop from the Top/Bottom subclasses
 * picks which side's kind is written. Changing ShortName moves the layer's name, kind, visibility
 * and primitives to another mechanical layer number and disables this one.
 */
using System.Collections.Generic;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class MechanicalLayerModel : LayerModel
    {
        /// <summary>
        /// Layers whose TV7Layer.N equals this value are reported by IsRouteGuide.
        /// </summary>
        private const uint DefaultRouteGuideMechanicalLayer = 32767;
        private readonly RT_PCB.IPCB_MechanicalLayer mechLayer;

        /// <summary>
        /// Read by the PairKind setter: false here, so the base class and the bottom subclass both
        /// get the Bottom variant of each kind.
        /// </summary>
        protected virtual bool IsTop => false;
        protected virtual bool IsBottom => false;

        /// <summary>
        /// Uses the plain layer iterator, whereas GetAvailableMechanicalLayers uses the iterator
        /// that includes non-editable layers and filters by IsMechanicalLayerAvailable. Results are
        /// plain MechanicalLayerModel instances, so IsTop is false for each.
        /// </summary>
        public static List<MechanicalLayerModel> GetMechanicalLayers(BoardConfigurationModel model)
        {
            List<MechanicalLayerModel> mechLayers = new List<MechanicalLayerModel>();
            foreach (RT_PCB.IPCB_LayerObject layer in model.Board.GetLayersByCategory(model.Board.GetLayerIterator(), Infra.TLayerCategory.eCategoryMechanicalLayers))
            {
                mechLayers.Add(new MechanicalLayerModel(model, layer as RT_PCB.IPCB_MechanicalLayer));
            }
            return mechLayers;
        }

        public static List<MechanicalLayerModel> GetAvailableMechanicalLayers(BoardConfigurationModel model)
        {
            List<MechanicalLayerModel> mechLayers = new List<MechanicalLayerModel>();
            foreach (RT_PCB.IPCB_LayerObject layer in model.Board.GetLayersByCategory(model.Board.GetLayerIterator_IncludeNonEditable(),
                Infra.TLayerCategory.eCategoryMechanicalLayers))
            {
                RT_PCB.IPCB_MechanicalLayer mechLayer = layer as RT_PCB.IPCB_MechanicalLayer;
                if (model.Board.IsMechanicalLayerAvailable(mechLayer))
                {
                    mechLayers.Add(new MechanicalLayerModel(model, mechLayer));
                }
            }
            return mechLayers;
        }

        public MechanicalLayerModel(BoardConfigurationModel model, RT_PCB.IPCB_MechanicalLayer mechLayer) : base(model.Board, mechLayer)
        {
            this.mechLayer = mechLayer;
        }

        public RT_PCB.TMechanicalLayerKind MechLayerKind
        {
            // Read live from the layer on every access; the PairKind getter and ViewShortName
            // depend on it.
            get => mechLayer.GetState_Kind();
            set
            {
                mechLayer.SetState_Kind(value);
                Board.RefreshViewAndSetModified();
            }
        }

        public LayerPairKind PairKind
        {
            get
            {
                // Both kinds of a top/bottom pair map to the same category, e.g.
                // ComponentOutlineBottom gives ComponentOutline. Any other kind, including Signal,
                // gives Undefined.
                switch (MechLayerKind)
                {
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_AssemblyTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_AssemblyBottom:
                        return LayerPairKind.Assembly;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_CoatingTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_CoatingBottom:
                        return LayerPairKind.Coating;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_ComponentCenterTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_ComponentCenterBottom:
                        return LayerPairKind.ComponentCenter;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_ComponentOutlineTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_ComponentOutlineBottom:
                        return LayerPairKind.ComponentOutline;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_CourtyardTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_CourtyardBottom:
                        return LayerPairKind.Courtyard;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_DesignatorTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_DesignatorBottom:
                        return LayerPairKind.Designator;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_DimensionsTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_DimensionsBottom:
                        return LayerPairKind.Dimensions;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_GluePointsTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_GluePointsBottom:
                        return LayerPairKind.GluePoints;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_GoldPlatingTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayer_GoldPlatingBottom:
                        return LayerPairKind.GoldPlating;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_ValueTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_ValueBottom:
                        return LayerPairKind.Value;

                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_3DBodyTop:
                    case RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_3DBodyBottom:
                        return LayerPairKind.ThreeDimensionalBody;

                    default:
                        return LayerPairKind.Undefined;
                }
            }
            set
            {
                // Each branch assigns through MechLayerKind, so the view refreshes and the board
                // is marked modified. For example, setting Courtyard on a
                // BottomMechanicalLayerModel writes CourtyardBottom. Undefined or any unlisted
                // value resets the kind to Signal.
                switch (value)
                {
                    case LayerPairKind.Assembly:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_AssemblyTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_AssemblyBottom;
                        break;

                    case LayerPairKind.Coating:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_CoatingTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_CoatingBottom;
                        break;

                    case LayerPairKind.ComponentCenter:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_ComponentCenterTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_ComponentCenterBottom;
                        break;

                    case LayerPairKind.ComponentOutline:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_ComponentOutlineTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_ComponentOutlineBottom;
                        break;

                    case LayerPairKind.Courtyard:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_CourtyardTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_CourtyardBottom;
                        break;

                    case LayerPairKind.Designator:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_DesignatorTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_DesignatorBottom;
                        break;

                    case LayerPairKind.Dimensions:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_DimensionsTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_DimensionsBottom;
                        break;

                    case LayerPairKind.GluePoints:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_GluePointsTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_GluePointsBottom;
                        break;

                    case LayerPairKind.GoldPlating:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayer_GoldPlatingTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayer_GoldPlatingBottom;
                        break;

                    case LayerPairKind.Value:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_ValueTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_ValueBottom;
                        break;

                    case LayerPairKind.ThreeDimensionalBody:
                        MechLayerKind = IsTop ? RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_3DBodyTop : RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_3DBodyBottom;
                        break;

                    default:
                        MechLayerKind = RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_Signal;
                        break;
                }
            }
        }

        public string ShortName
        {
            // The decimal index of the layer in its family, e.g. index 13 gives "13".
            get => IndexInFamily.ToString();
            set
            {
                // int.Parse throws FormatException on non-numeric text, and it runs before any
                // board state is touched.
                var intVal = int.Parse(value);
                // Entering the current number changes nothing.
                if (IndexInFamily != intVal)
                {
                    // The old kind is saved before this layer is reset to Signal, so it can be
                    // handed to the target layer.
                    var oldKind = MechLayerKind;
                    MechLayerKind = RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_Signal;

                    // The target layer comes from the master layer stack and takes over this
                    // layer's name, old kind and visibility, and is enabled.
                    var newMechLayer = Board.MasterLayerStack.GetMechanicalLayer(intVal);
                    newMechLayer.SetState_LayerName(Name);
                    newMechLayer.SetState_Kind(oldKind);
                    newMechLayer.SetState_MechLayerEnabled(true);
                    Board.GraphicalConfiguration.SetState_ToggleLayers(newMechLayer.V7_LayerID(), IsVisible);

                    // Primitives move from this layer's ID to the target's. Example: typing "5" on
                    // mechanical layer 3 makes layer 5 hold layer 3's name, kind and primitives,
                    // and leaves layer 3 disabled with kind Signal.
                    Board.Board.RepositionPrimitivesFromLayerToLayer(mechLayer.V7_LayerID(), newMechLayer.V7_LayerID());

                    // Goes through the IsEnabled setter, which resets the kind to Signal again and
                    // refreshes before the final refresh below.
                    IsEnabled = false;

                    Board.RefreshViewAndSetModified();
                }
            }
        }

        public string ViewShortName 
        { 
            get
            {
                // Layers numbered up to 32 always show "M" plus the number, e.g. 7 gives "M7".
                // Higher-numbered layers show it only while their kind is Signal; otherwise the
                // result is an empty string.
                if (IndexInFamily <= 32)
                {
                    return "M" + ShortName;
                }

                if (MechLayerKind == RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_Signal)
                {
                    return "M" + ShortName;
                }
    
                return string.Empty;
            }
        }

        public bool IsEnabled 
        { 
            get => mechLayer.GetState_MechLayerEnabled();
            set
            {
                // On disable, the kind is reset to Signal before the enabled flag is written, so a
                // disabled layer keeps no pair kind. The kind setter triggers its own refresh,
                // followed by the one below.
                if (value == false)
                {
                    MechLayerKind = RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_Signal;
                }
                mechLayer.SetState_MechLayerEnabled(value);
                Board.RefreshViewAndSetModified();
            }
        }

        /// <summary>
        /// Asks the board's mechanical layer pairs whether this layer's ID is used in any pair.
        /// </summary>
        public bool IsInPair => Board.GetMechanicalLayerPairs().LayerUsed(mechLayer.V7_LayerID());
        public override bool IsMechanical => true;
        public bool IsRouteGuide => TV7Layer.N == DefaultRouteGuideMechanicalLayer;
    }

    /// <summary>
    /// Only overrides IsTop, so setting PairKind on this model writes the Top variant of each kind.
    /// </summary>
    public class TopMechanicalLayerModel : MechanicalLayerModel
    {
        public TopMechanicalLayerModel(BoardConfigurationModel model, RT_PCB.IPCB_MechanicalLayer mechLayer) : base(model, mechLayer)
        {
        }
        protected override bool IsTop => true;
    }

    /// <summary>
    /// Overrides IsBottom; the PairKind setter reads only IsTop, which stays false here, so it
    /// writes Bottom variants.
    /// </summary>
    public class BottomMechanicalLayerModel : MechanicalLayerModel
    {
        public BottomMechanicalLayerModel(BoardConfigurationModel model, RT_PCB.IPCB_MechanicalLayer mechLayer) : base(model, mechLayer)
        {
        }
        protected override bool IsBottom => true;
    }
}
