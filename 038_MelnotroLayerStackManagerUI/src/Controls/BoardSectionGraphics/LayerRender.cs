/*
 * Draws one layer of a board section as a filled rectangle with up to three text labels: name,
 * type and thickness. The constructor sizes the layer from the parent LayerStackRender's width and
 * a height scaled from the model, then picks the fill brush once from the model's layer-kind
 * flags. OnRender uses that size and brush, picks the border pen from the air-gap flag, and places
 * each non-empty label at a fixed offset. The two public lookup methods reach the branch and stack
 * view models through the parent render.
 */
namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.TextFormatting;

    using Melnotro.Controls.Wpf.Resources;
    using Melnotro.LayerStackManager.UI.Rendering;
    using Melnotro.LayerStackManager.UI.ViewModels;
    using Melnotro.LayerStackManager.UI.ViewModels.Board;
    using Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels;

    /// <summary>
    /// Represents layer rendering entity.
    /// </summary>
    public class LayerRender : BaseItemRender<LayerSectionViewModel>
    {
        #region Private fields

        /// <summary>
        /// Backing field for LayerSize; the setter also copies the size into Width and Height.
        /// </summary>
        private Size layerSize;
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerRender"/> class.
        /// </summary>
        /// <param name="model">Model.</param>
        /// <param name="parentRender">LayerStack to which given Layer belongs.</param>
        public LayerRender(LayerSectionViewModel model, LayerStackRender parentRender)
            : base(model)
        {
            this.LayerStackRender = parentRender;
            // Width comes from the parent stack and height is 22 scaled by SizeRation; for
            // example, a SizeRation of 1.5 gives a height of 33.
            this.LayerSize = new Size(parentRender.Width, 22d * model.SizeRation);
            // The brush is chosen once here and the property is get-only, so later changes to the
            // model's flags do not recolor the layer.
            this.LayerColor = this.GetLayerBrush();
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets the layer stack render.
        /// </summary>
        public LayerStackRender LayerStackRender { get; }
        #endregion

        #region Private properties

        private SolidColorBrush LayerColor { get; }

        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the size of the layer.
        /// </summary>
        /// <value>
        /// The size of the layer.
        /// </value>
        public Size LayerSize
        {
            get
            {
                return this.layerSize;
            }

            set
            {
                // Width and Height are updated with the stored size so the element's own
                // dimensions match the drawn rectangle.
                this.layerSize = value;
                this.Width = value.Width;
                this.Height = value.Height;
            }
        }
        #endregion

        #region Overriden methods

        protected override void OnRender(DrawingContext dc)
        {
            // The rectangle starts at the origin and covers LayerSize, with a 1-unit border; air
            // gaps get their own border brush.
            dc.DrawRectangle(
                this.LayerColor,
                this.Model.IsAirGap
                    ? new Pen(BoardRenderBrushService.Layer.AirGapLayerBorderBrush, 1)
                    : new Pen(BoardRenderBrushService.Layer.LayerBorderBrush, 1),
                new Rect(this.LayerSize));
            // Each label is drawn only when its text is non-empty. Every transform is popped right
            // after use, so offsets do not add up: name at x 6, type at x 44, thickness at x 124,
            // all at y 3.
            if (!string.IsNullOrEmpty(this.Model.LayerName))
            {
                dc.PushTransform(new TranslateTransform(6d, 3d));
                dc.DrawGlyphRun(
                    BoardRenderBrushService.Layer.LayerForeground,
                    this.GetGlyph(
                        this.Model.LayerName, Melnotro.Controls.Wpf.Resources.DynamicResource.NormalFontSize, isName: true));
                dc.Pop();
            }

            if (!string.IsNullOrEmpty(this.Model.LayerType))
            {
                dc.PushTransform(new TranslateTransform(44d, 3d));
                dc.DrawGlyphRun(
                    BoardRenderBrushService.Layer.LayerForeground,
                    this.GetGlyph(
                        this.Model.LayerType, Melnotro.Controls.Wpf.Resources.DynamicResource.NormalFontSize, isName: false));
                dc.Pop();
            }

            if (!string.IsNullOrEmpty(this.Model.Thickness))
            {
                dc.PushTransform(new TranslateTransform(124d, 3d));
                dc.DrawGlyphRun(
                    BoardRenderBrushService.Layer.LayerForeground,
                    this.GetGlyph(
                        this.Model.Thickness, Melnotro.Controls.Wpf.Resources.DynamicResource.NormalFontSize, isName: false));
                dc.Pop();
            }

            // The base drawing runs last, so anything it draws appears above the layer and its
            // labels.
            base.OnRender(dc);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The checks run in a fixed order and the first matching flag wins; a layer flagged both
        /// IsIsolationCore and IsIsolation gets the core brush, because core is tested first. Only
        /// the air-gap brush comes from BoardRenderBrushService; the rest come from resources.
        /// </summary>
        private SolidColorBrush GetLayerBrush()
        {
            // get the layer color and set to layer's brush
            // ensure that it has the right background color

            if (this.Model.IsAirGap)
            {
                return BoardRenderBrushService.Layer.AirGapLayerBackground;
            }
            if (this.Model.IsOverlay)
            {
                // FindResource throws when the key is not found. The "as" cast gives null when the
                // resource is not a SolidColorBrush.
                return this.FindResource(LayerGridResourceKeys.OverlayLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsSolderMask)
            {
                // For SolderMasks, use the color of the source layer
                return Helper.GetLayerBrushOrResourceKey(this.Model.SourceLayer, null) as SolidColorBrush
                    ?? this.FindResource(LayerGridResourceKeys.SolderMaskLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsSurfaceFinish)
            {
                return this.FindResource(LayerGridResourceKeys.SurfaceFinishLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsElectric)
            {
                return this.FindResource(LayerGridResourceKeys.ElectricLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsIsolationCore)
            {
                return this.FindResource(LayerGridResourceKeys.CoreLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsIsolationPrepreg)
            {
                return this.FindResource(LayerGridResourceKeys.PrepregLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsIsolation)
            {
                return this.FindResource(LayerGridResourceKeys.IsolationLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsAdhesive)
            {
                return this.FindResource(LayerGridResourceKeys.AdhesiveLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsPlating)
            {
                return this.FindResource(LayerGridResourceKeys.PlatingLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsStiffener)
            {
                return this.FindResource(LayerGridResourceKeys.StiffenerLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsMisc)
            {
                return this.FindResource(LayerGridResourceKeys.MiscLayerBrush) as SolidColorBrush;
            }
            if (this.Model.IsMarking)
            {
                return this.FindResource(LayerGridResourceKeys.MarkingLayerBrush) as SolidColorBrush;
            }
            else
            {
                // Reached only when none of the flags above is set.
                return this.FindResource(LayerGridResourceKeys.DefaultLayerBrush) as SolidColorBrush;
            }
        }
       #endregion

        #region IBranchSectionRender implementation

        /// <inheritdoc />
        public BranchSectionViewModel GetBranchSectionModel()
        {
            // The branch section is the parent stack render's model, not something held by this
            // layer.
            return this.LayerStackRender.Model;
        }

        /// <inheritdoc />
        public BranchSectionStackViewModel GetStackSectionModel()
        {
            // Matches the stack whose Id equals this layer's StackSectionId; returns null when
            // none matches, and the first match when several share the Id.
            return this.LayerStackRender.Model.Stacks.FirstOrDefault(x => x.Id == this.Model.StackSectionId);
        }
        #endregion

    }
}
