/*
 * Describes the rows of a 3D layer list, one object per visual layer, each with a name, color,
 * visibility and opacity read and written through a shared BoardConfigurationModel. Get3DLayers
 * builds the fixed list and picks a core or a non-conductive row depending on whether the board is
 * printed electronics. Colors come from the 2D layer color table or from the realistic 3D colors,
 * depending on the model's IsColorByLayer flag, and are only written when IsRealisticColors is
 * set. Visibility and color setters refresh at once; opacity setters pass the refresh through
 * Infra.DelayedInvoke.
 */
using System.Collections.Generic;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    /// <summary>
    /// Base for every 3D layer row; subclasses supply the three abstract properties and may
    /// override Name and CanBeHidden.
    /// </summary>
    public abstract class ThreeDLayerModelBase
    {
        /// <summary>
        /// Display names for the rows. Copper picks between the first two each time Name is read,
        /// while the silkscreen, solder and non-conductive rows pass theirs to the base
        /// constructor.
        /// </summary>
        protected const string Copper3DLayerName = "Copper";
        protected const string PrintedCopper3DLayerName = "Conductive";
        protected const string Core3DLayerName = "Core";
        protected const string NonConductive3DLayerName = "Non-Conductive";
        protected const string TopSilk3DLayerName = "Top Silkscreen";
        protected const string BotSilk3DLayerName = "Bottom Silkscreen";
        protected const string TopSolder3DLayerName = "Top Solder Mask";
        protected const string BotSolder3DLayerName = "Bottom Solder Mask";

        /// <summary>
        /// Shared configuration model; rows keep no color or visibility values of their own, so
        /// every read goes to Model.Board.
        /// </summary>
        protected readonly BoardConfigurationModel Model;
        private readonly string name;


        /// <summary>
        /// Always six rows, in this order: copper, core or non-conductive, top and bottom
        /// silkscreen, then top and bottom solder mask. Each call creates new row objects bound to
        /// boardModel.
        /// </summary>
        public static List<ThreeDLayerModelBase> Get3DLayers(BoardConfigurationModel boardModel)
        {
            return new List<ThreeDLayerModelBase>
                   {
                       new Copper3DLayer(boardModel),
                       boardModel.Board.IsPrintedElectronics() ? (ThreeDLayerModelBase)new NonConductive3DLayer(boardModel) :
                                                                 (ThreeDLayerModelBase)new Core3DLayer(boardModel),
                       new TopSilk3DLayer(boardModel),
                       new BotSilk3DLayer(boardModel),
                       new TopSolder3DLayer(boardModel),
                       new BotSolder3DLayer(boardModel),
                   };
        }

        /// <summary>
        /// name may be null; Name then returns null unless a subclass overrides it, as
        /// Copper3DLayer does.
        /// </summary>
        public ThreeDLayerModelBase(BoardConfigurationModel boardModel, string name)
        {
            Model = boardModel;
            this.name = name;
        }

        public ThreeDLayerModelBase(BoardConfigurationModel boardModel) : this(boardModel, null) { }

        public virtual bool CanBeHidden { get { return true; } }

        public virtual string Name { get { return name; } }

        public abstract uint Color { get; set; }
        public abstract bool IsVisible { get; set; }
        public abstract float Opacity { get; set; }
    }

    public class Copper3DLayer : ThreeDLayerModelBase
    {
        public Copper3DLayer(BoardConfigurationModel model) : base(model) { }

        /// <summary>
        /// Resolved on every read, so the label follows the board's IsPrintedElectronic state:
        /// "Conductive" for a printed board, "Copper" otherwise.
        /// </summary>
        public override string Name { get { return Model.Board.IsPrintedElectronic ? PrintedCopper3DLayerName : Copper3DLayerName; } }

        public override uint Color
        {
            get
            {
                // In color-by-layer mode, the copper row shows the top layer's 2D color through
                // the V6 layer color call; otherwise it shows the 3D copper color.
                return Model.IsColorByLayer ? Model.Board.SystemOptions.GetState_LayerColors(RT_PCB.TV6_Layer.eTopLayer) :
                                              Model.Board.GraphicalConfiguration3D.GetState_3DCopperColor();
            }
            set
            {
                // Writes are accepted only in realistic-colors mode and silently ignored
                // otherwise, so setting Color outside that mode leaves the value read back
                // unchanged.
                if (Model.IsRealisticColors)
                {
                    Model.Board.GraphicalConfiguration3D.SetState_3DCopperColor(value);
                    Model.Board.RefreshViewAndSetModified();
                }
            }
        }

        /// <summary>
        /// Copper is always shown and fully opaque; both setters discard the value.
        /// </summary>
        public override bool IsVisible { get { return true; } set { } }
        public override bool CanBeHidden { get { return false; } }
        public override float Opacity { get { return 1.0f; } set { } }
    }

    /// <summary>
    /// Inherits all behavior from Core3DLayer and only supplies its own name through Core3DLayer's
    /// two-argument constructor.
    /// </summary>
    public class NonConductive3DLayer : Core3DLayer
    {
        public NonConductive3DLayer(BoardConfigurationModel model) : base(model, NonConductive3DLayerName) { }
    }

    public class TopSilk3DLayer : ThreeDLayerModelBase
    {
        /// <summary>
        /// Built once per type and shared by every instance; it identifies the top overlay layer in
        /// the V7 color table for color-by-layer mode.
        /// </summary>
        private static Basic.TV7_Layer topOverlayLayer = new global::PCB.V7_Layer(RT_PCB.TV6_Layer.eTopOverlay).Data;

        public TopSilk3DLayer(BoardConfigurationModel model) : base(model, TopSilk3DLayerName) { }

        public override uint Color
        {
            get
            {
                return Model.IsColorByLayer ? Model.Board.SystemOptions.GetState_LayerColors_V7(topOverlayLayer) :
                                              Model.Board.GraphicalConfiguration3D.GetState_3DTopSilkScreenColor();
            }
            set
            {
                // Same rule as copper: a color change takes effect only in realistic-colors mode.
                if (Model.IsRealisticColors)
                {
                    Model.Board.GraphicalConfiguration3D.SetState_3DTopSilkScreenColor(value);
                    Model.Board.RefreshViewAndSetModified();
                }
            }
        }

        public override bool IsVisible
        {
            get {  return Model.Board.GraphicalConfiguration3D.GetState_ShowTopSilkScreen(); }
            set {
                    Model.Board.GraphicalConfiguration3D.SetState_ShowTopSilkScreen(value);
                    Model.Board.RefreshViewAndSetModified();
                }
        }

        public override float Opacity
        {
            get {  return Model.Board.GraphicalConfiguration3D.GetState_3DTopSilkScreenColorOpacity(); }
            set { Model.Board.GraphicalConfiguration3D.SetState_3DTopSilkScreenColorOpacity(value);
                  // The opacity value is stored at once. Only the redraw and the modified flag go
                  // through DelayedInvoke, instead of being called directly as in the other
                  // setters.
                  Infra.DelayedInvoke.Execute(Model.Board.RefreshViewAndSetModified);
            }
        }
    }

    /// <summary>
    /// Mirror of the top silkscreen row, bound to the bottom overlay layer and the bottom
    /// silkscreen 3D options.
    /// </summary>
    public class BotSilk3DLayer : ThreeDLayerModelBase
    {
        private static Basic.TV7_Layer bottomOverlayLayer = new global::PCB.V7_Layer(RT_PCB.TV6_Layer.eBottomOverlay).Data;

        public BotSilk3DLayer(BoardConfigurationModel model) : base(model, BotSilk3DLayerName) { }

        public override uint Color
        {
            get
            {
                return Model.IsColorByLayer ? Model.Board.SystemOptions.GetState_LayerColors_V7(bottomOverlayLayer) :
                                              Model.Board.GraphicalConfiguration3D.GetState_3DBotSilkScreenColor();
            }
            set
            {
                if (Model.IsRealisticColors)
                {
                    Model.Board.GraphicalConfiguration3D.SetState_3DBotSilkScreenColor(value);
                    Model.Board.RefreshViewAndSetModified();
                }
            }
        }

        public override bool IsVisible
        {
            get {  return Model.Board.GraphicalConfiguration3D.GetState_ShowBotSilkScreen(); }
            set {
                    Model.Board.GraphicalConfiguration3D.SetState_ShowBotSilkScreen(value);
                    Model.Board.RefreshViewAndSetModified();
                }
        }

        public override float Opacity
        {
            get {  return Model.Board.GraphicalConfiguration3D.GetState_3DBotSilkScreenColorOpacity(); }
            set { Model.Board.GraphicalConfiguration3D.SetState_3DBotSilkScreenColorOpacity(value);
                  Infra.DelayedInvoke.Execute(Model.Board.RefreshViewAndSetModified);
            }
        }
    }

    /// <summary>
    /// Solder mask row for the top side; in color-by-layer mode its color comes from the top solder
    /// layer.
    /// </summary>
    public class TopSolder3DLayer : ThreeDLayerModelBase
    {
        private static Basic.TV7_Layer topSolderLayer = new global::PCB.V7_Layer(RT_PCB.TV6_Layer.eTopSolder).Data;

        public TopSolder3DLayer(BoardConfigurationModel model) : base(model, TopSolder3DLayerName) { }

        public override uint Color
        {
            get
            {
                return Model.IsColorByLayer ? Model.Board.SystemOptions.GetState_LayerColors_V7(topSolderLayer) :
                                              Model.Board.GraphicalConfiguration3D.GetState_3DTopSolderMaskColor();
            }
            set
            {
                if (Model.IsRealisticColors)
                {
                    Model.Board.GraphicalConfiguration3D.SetState_3DTopSolderMaskColor(value);
                    Model.Board.RefreshViewAndSetModified();
                }
            }
        }

        public override bool IsVisible
        {
            // Visibility is the positive top solder mask flag of the 3D configuration, so hiding
            // the row toggles that flag.
            get {  return Model.Board.GraphicalConfiguration3D.GetState_PositiveTopSolderMask(); }
            set {
                    Model.Board.GraphicalConfiguration3D.SetState_PositiveTopSolderMask(value);
                    Model.Board.RefreshViewAndSetModified();
                }
        }

        public override float Opacity
        {
            get { return Model.Board.GraphicalConfiguration3D.GetState_3DTopSolderMaskColorOpacity(); }
            set { Model.Board.GraphicalConfiguration3D.SetState_3DTopSolderMaskColorOpacity(value);
                  Infra.DelayedInvoke.Execute(Model.Board.RefreshViewAndSetModified);
            }
        }
    }

    /// <summary>
    /// Mirror of the top solder row for the bottom side, using the bottom solder layer and the
    /// positive bottom solder mask flag.
    /// </summary>
    public class BotSolder3DLayer : ThreeDLayerModelBase
    {
        private static Basic.TV7_Layer bottomSolderLayer = new global::PCB.V7_Layer(RT_PCB.TV6_Layer.eBottomSolder).Data;

        public BotSolder3DLayer(BoardConfigurationModel model) : base(model, BotSolder3DLayerName) { }

        public override uint Color
        {
            get
            {
                return Model.IsColorByLayer ? Model.Board.SystemOptions.GetState_LayerColors_V7(bottomSolderLayer) :
                                              Model.Board.GraphicalConfiguration3D.GetState_3DBotSolderMaskColor();
            }
            set
            {
                if (Model.IsRealisticColors)
                {
                    Model.Board.GraphicalConfiguration3D.SetState_3DBotSolderMaskColor(value);
                    Model.Board.RefreshViewAndSetModified();
                }
            }
        }

        public override bool IsVisible
        {
            get { return Model.Board.GraphicalConfiguration3D.GetState_PositiveBottomSolderMask(); }
            set { Model.Board.GraphicalConfiguration3D.SetState_PositiveBottomSolderMask(value);
                  Model.Board.RefreshViewAndSetModified();
            }
        }

        public override float Opacity
        {
            get { return Model.Board.GraphicalConfiguration3D.GetState_3DBotSolderMaskColorOpacity(); }
            set { Model.Board.GraphicalConfiguration3D.SetState_3DBotSolderMaskColorOpacity(value);
                  Infra.DelayedInvoke.Execute(Model.Board.RefreshViewAndSetModified);
            }
        }
    }
}
