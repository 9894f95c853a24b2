/*
 * Gives one visibility model per primitive object type, each binding a TObjectId and a display
 * name. Visibility and draft mode share one per-object draw mode: None hides the type, and Draft
 * or Detailed show it. Opacity is stored per layer and per object type. It is read as the maximum
 * over all layers except the route-guide layer and written to each of those layers, and IsMixed
 * reports whether those per-layer values differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public abstract class ObjectVisibilityModelBase : VisibilityModelBase
    {
        protected const string PadsVisibilityName = "Pads";
        protected const string ViasVisibilityName = "Vias";
        protected const string TracksVisibilityName = "Tracks";
        protected const string ArcsVisibilityName = "Arcs";
        protected const string PolygonsVisibilityName = "Polygons";
        protected const string RegionsVisibilityName = "Regions";
        protected const string FillsVisibilityName = "Fills";
        protected const string TextsVisibilityName = "Texts";
        protected const string RoomsVisibilityName = "Rooms";
        protected const string DimensionsVisibilityName = "Dimensions";
        protected const string CoordinatesVisibilityName = "Coordinates";
        protected const string ThreeDBodyVisibilityName = "3D Body";

        /// <summary>
        /// Layers whose V7 ID N equals this value are left out of opacity reads, writes and the
        /// mixed check.
        /// </summary>
        private const uint DefaultRouteGuideMechanicalLayer = 32767;

        private readonly RT_PCB.TObjectId objectId;

        public ObjectVisibilityModelBase(Infra.BoardModel model, RT_PCB.TObjectId objectId, string name)
            : base(model, name)
        {
            this.objectId = objectId;
        }

        public override bool IsVisible
        {
            // Any draw mode other than eDrawNone counts as visible.
            get => Board.GraphicalConfiguration.GetState_PrimDrawMode(objectId) != RT_PCB.TDrawModeEx.eDrawNone;
            set
            {
                // Showing restores Draft only when the cached IsDraft is true; a null or false
                // cache gives Detailed. Hiding writes None and leaves IsDraft untouched, so a
                // later show restores the same mode.
                Board.GraphicalConfiguration.SetState_PrimDrawMode(objectId, value ? (IsDraft == true ? RT_PCB.TDrawModeEx.eDraw_Draft : RT_PCB.TDrawModeEx.eDraw_Detailed) : RT_PCB.TDrawModeEx.eDrawNone);
                Board.RefreshViewAndSetModified();
            }
        }

        /// <summary>
        /// Re-queried from the board on every access rather than cached.
        /// </summary>
        private IEnumerable<RT_PCB.IPCB_LayerObject> BoardGetAllAppropriateLayers =>
            Board.GetAllLayers().Where(layer => layer.V7_LayerID().N != DefaultRouteGuideMechanicalLayer);

        public override float Opacity
        {
            // Reports the highest layer opacity, e.g. layers at 0.3, 0.8 and 0.5 give 0.8. With no
            // qualifying layers, Max on the empty sequence throws InvalidOperationException.
            get => BoardGetAllAppropriateLayers.Max(layer => Board.GraphicalConfiguration.GetState_LayerOpacity(layer.V7_LayerID(), objectId));
            set
            {
                // Writes the same value to every qualifying layer, so right after a set IsMixed is
                // false.
                foreach (RT_PCB.IPCB_LayerObject layer in BoardGetAllAppropriateLayers)
                {
                    Board.GraphicalConfiguration.SetState_LayerOpacity(layer.V7_LayerID(), objectId, value);
                }
                // The refresh is passed to DelayedInvoke rather than run inline.
                Infra.DelayedInvoke.Execute(Board.RefreshViewAndSetModified);
            }
        }

        public override bool DraftMode
        {
            // Returns the cached IsDraft; on the first read it fills the cache from the draw mode,
            // so an object that is hidden at that time caches false.
            get => IsDraft ?? (IsDraft = Board.GraphicalConfiguration.GetState_PrimDrawMode(objectId) == RT_PCB.TDrawModeEx.eDraw_Draft).Value;
            set
            {
                // The cache is updated even while hidden; the draw mode is written only when
                // visible, and otherwise it takes effect the next time IsVisible is set to true.
                IsDraft = value;
                if (IsVisible)
                {
                    Board.GraphicalConfiguration.SetState_PrimDrawMode(objectId, value ? RT_PCB.TDrawModeEx.eDraw_Draft : RT_PCB.TDrawModeEx.eDraw_Detailed);
                    Board.RefreshViewAndSetModified();
                }
            }
        }

        public override bool IsMixed
        {
            get
            {
                // The first layer's opacity is the reference, and any later layer differing from
                // it by more than 0.001 makes the result true. For example, 0.5, 0.5005 and 0.6
                // become mixed at 0.6. Fewer than two layers gives false.
                float? compareValue = null;

                foreach (RT_PCB.IPCB_LayerObject layer in BoardGetAllAppropriateLayers)
                {
                    if (!compareValue.HasValue)
                    {
                        compareValue = Board.GraphicalConfiguration.GetState_LayerOpacity(layer.V7_LayerID(), objectId);
                    }
                    else if (Math.Abs(Board.GraphicalConfiguration.GetState_LayerOpacity(layer.V7_LayerID(), objectId) - compareValue.Value) > 0.001)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }

    /// <summary>
    /// Each subclass only supplies its object ID and display name to the base.
    /// </summary>
    public class PadsVisibility : ObjectVisibilityModelBase
    {
        public PadsVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.ePadObject, PadsVisibilityName) { }
    }

    public class ViasVisibility : ObjectVisibilityModelBase
    {
        public ViasVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eViaObject, ViasVisibilityName) { }
    }

    public class ArcsVisibility : ObjectVisibilityModelBase
    {
        public ArcsVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eArcObject, ArcsVisibilityName) { }
    }

    public class TracksVisibility : ObjectVisibilityModelBase
    {
        public TracksVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eTrackObject, TracksVisibilityName) { }
    }

    public class PolygonsVisibility : ObjectVisibilityModelBase
    {
        public PolygonsVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.ePolyObject, PolygonsVisibilityName) { }
    }

    public class RegionsVisibility : ObjectVisibilityModelBase
    {
        public RegionsVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eRegionObject, RegionsVisibilityName) { }
    }

    public class FillsVisibility : ObjectVisibilityModelBase
    {
        public FillsVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eFillObject, FillsVisibilityName) { }
    }

    public class TextsVisibility : ObjectVisibilityModelBase
    {
        public TextsVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eTextObject, TextsVisibilityName) { }
    }

    public class RoomsVisibility : ObjectVisibilityModelBase
    {
        public RoomsVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eRuleObject, RoomsVisibilityName) { }
    }

    public class DimensionsVisibility : ObjectVisibilityModelBase
    {
        public DimensionsVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eDimensionObject, DimensionsVisibilityName) { }
    }

    public class CoordinatesVisibility : ObjectVisibilityModelBase
    {
        public CoordinatesVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eCoordinateObject, CoordinatesVisibilityName) { }
    }

    public class ThreeDBodyVisibility : ObjectVisibilityModelBase
    {
        public ThreeDBodyVisibility(Infra.BoardModel model)
            : base(model, RT_PCB.TObjectId.eComponentBodyObject, ThreeDBodyVisibilityName) { }
    }
}
