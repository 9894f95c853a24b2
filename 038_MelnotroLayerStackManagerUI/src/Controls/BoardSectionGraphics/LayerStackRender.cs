/*
 * Draws one board section as a vertical stack: five header cells, then one child render per layer
 * with a nonzero SizeRation, placed top to bottom on a canvas and framed by a background
 * rectangle. It also builds outline polygons that callers use as overlays: the outline of the
 * whole section, the outline of a selected sub-stack, and highlight shapes for stacks and layers
 * that fail validation. Shared edge-walking helpers trace all of these polygons. They step the
 * left and right edges in or out by IntrusionOffset wherever this section's layers, or the
 * matching layers of the parent or child section found in availableSections, cross the boundary.
 * In these shapes each SizeRation unit is 22 high, and rows are counted in the same units so that
 * layers line up across sections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Melnotro.Infrastructure.Data;
using Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels;
using Melnotro.LayerStackManager.UI.Properties;

namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    /// <summary>
    /// Keeps layer renders in Model.Layers order, without the zero-size layers, and the row
    /// arithmetic in the overlay methods depends on that order.
    /// </summary>
    public class LayerStackRender : BaseItemRender<BranchSectionViewModel>
    {
        #region Fields
        /// <summary>
        /// Horizontal distance an intruding layer extends past the section's side. It is also the
        /// indent an edge takes when a neighbouring section's layer intrudes into this one.
        /// </summary>
        public const double IntrusionOffset = 24.0;
        /// <summary>
        /// Fixed stack width. Right edges in every geometry are measured from this constant, not
        /// from the current Width.
        /// </summary>
        public const double LayerStackRenderWidth = 340.0;

        /// <summary>
        /// All sections of the board. They are searched for the parent section (Id equals
        /// Model.ParentSectionId) and the child section (ParentSectionId equals Model.Id), whose
        /// layers may intrude into this one.
        /// </summary>
        private readonly IReadOnlyCollection<BranchSectionViewModel> availableSections;
        /// <summary>
        /// Sub-stack overlays by stack, filled by GetSelectedSubStackOverlaySettings; nothing in
        /// this class removes entries.
        /// </summary>
        private readonly Dictionary<BranchSectionStackViewModel, OverlayConfig> substackOverlayConfig = new Dictionary<BranchSectionStackViewModel, OverlayConfig>();
        private readonly List<LayerRender> layerRenders = new List<LayerRender>();
        private readonly List<InfoCellRender> infoColumnRenders = new List<InfoCellRender>();
        /// <summary>
        /// Height stays 0 until RecalculatePositionsAndSizes runs at the end of construction.
        /// </summary>
        private Size layerStackSize = new Size(LayerStackRenderWidth, 0.0);

        #endregion // Fields

        #region Ctor

        public LayerStackRender(BranchSectionViewModel model, IReadOnlyCollection<BranchSectionViewModel> availableSections)
            : base(model)
        {
            // Width must be set before the headers are built, because AddHeader passes it to each
            // cell.
            Width = LayerStackRenderWidth;
            this.availableSections = availableSections;

            SubscribeEvents(model);

            InitializeRenders(model);
        }

        private void SubscribeEvents(BranchSectionViewModel model)
        {
            // Subscribed through WeakEventManager, so the model's event does not keep this render
            // alive.
            WeakEventManager<ObservableObject, PropertyChangedEventArgs>.AddHandler(model, "PropertyChanged", OnModelPropertyChanged);
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only property names that the base class's IsObservable accepts cause a redraw;
            // children and layout are not rebuilt.
            if (IsObservable(e.PropertyName))
            {
                InvalidateVisual();
            }
        }

        private void InitializeRenders(BranchSectionViewModel model)
        {
            // Headers are created first, so they come before the layer renders in Children and in
            // the stacking order.
            AddLayerStackHeaders(model);

            double topOffset = infoColumnRenders.Sum(x => x.Height);
            var infoColumnsRender = new InfoCellGroupRender(new Size(Width, model.LayerRowsCount * 22.0))
            {
            };
            Canvas.SetTop(infoColumnsRender, topOffset);
            Panel.SetZIndex(infoColumnsRender, Int32.MaxValue);

            // Layers with SizeRation 0 get no render and no height, but they stay in Model.Layers
            // for the geometry methods.
            foreach (var layerSection in model.Layers)
            {
                if (layerSection.SizeRation == 0)
                {
                    continue;
                }

                var layerRender = new LayerRender(layerSection, this);
                // A left intrusion shifts the render left by IntrusionOffset and widens it by the
                // same amount, so it reaches into the neighbour while its right side stays where
                // it was.
                if (layerSection.HasLeftIntrusion)
                {
                    Canvas.SetLeft(layerRender, -IntrusionOffset);
                    layerRender.LayerSize = new Size(layerRender.LayerSize.Width + IntrusionOffset, layerRender.LayerSize.Height);
                }

                // A right intrusion only widens the render; a layer with both intrusions ends up
                // 48 wider and starts at -24.
                if (layerSection.HasRightIntrusion)
                {
                    layerRender.LayerSize = new Size(layerRender.LayerSize.Width + IntrusionOffset, layerRender.LayerSize.Height);
                }

                AddLayerRender(layerRender);
            }

            RecalculatePositionsAndSizes();
        }

        private void AddLayerStackHeaders(BranchSectionViewModel model)
        {
            // Header rows in fixed order: stack names, layer count, via structure, surface finish
            // and total thickness. A blank section shows the blank label and four empty cells.
            AddHeader(new InfoColumnViewModel(model.IsBlank ? Melnotro.LayerStackManager.UI.Properties.Resources.UIBoardRender_Blank : model.StackNames));

            AddHeader(model.IsBlank ? new InfoColumnViewModel(string.Empty) : new InfoColumnViewModel(model.LayerCount));

            AddHeader(new InfoColumnViewModel(model.IsBlank ? string.Empty : model.ViaStructure));

            AddHeader(new InfoColumnViewModel(model.IsBlank ? string.Empty : model.SurfaceFinish));

            AddHeader(model.IsBlank ? new InfoColumnViewModel(string.Empty) : new InfoColumnViewModel(model.TotalThickness));

            // The group spans the combined header height and gets the top z-index, so it draws
            // above the individual header cells.
            var infoColumnsGroup = new InfoCellGroupRender(new Size(Width, infoColumnRenders.Sum(x => x.Height)))
            {
            };

            Panel.SetZIndex(infoColumnsGroup, Int32.MaxValue);

            Children.Add(infoColumnsGroup);
        }

        private void AddHeader(InfoColumnViewModel model)
        {
            var info = new InfoCellRender(model, Width);
            infoColumnRenders.Add(info);
            Children.Add(info);
        }

        private Size LayerStackSize
        {
            get { return layerStackSize; }
            set
            {
                layerStackSize = value;
                // Keeps the element bounds equal to the frame that OnRender draws.
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// Set by GetSectionOutline on its first call and reused after that.
        /// </summary>
        private OverlayConfig SectionOverlayConfig { get; set; }

        #endregion // Ctor

        #region Overrides

        protected override void OnRender(DrawingContext dc)
        {
            // The frame covers the headers and all layers from the origin with a 1-unit border;
            // children render over it.
            dc.DrawRectangle(BoardRenderBrushService.LayerStack.LayerStackBackgroundBrush, new Pen(BoardRenderBrushService.LayerStack.LayerStackBorderBrush, 1.0), new Rect(LayerStackSize));
            base.OnRender(dc);
        }

        #endregion // Overrides

        #region Methods

        private void AddLayerRender(LayerRender layerRender)
        {
            layerRenders.Add(layerRender);
            Children.Add(layerRender);
        }

        private void RecalculatePositionsAndSizes()
        {
            // Headers and then layers are placed one under another. For example, five headers 22
            // high each put the first layer at 110.
            double top = 0.0;
            foreach (var info in infoColumnRenders)
            {
                Canvas.SetTop(info, top);

                top += info.Height;
            }

            foreach (var layerRender in layerRenders)
            {
                Canvas.SetTop(layerRender, top);

                top += layerRender.Height;
            }

            // Height becomes the sum of all child heights; the width is kept.
            LayerStackSize = new Size(Width, top);
        }

        public OverlayConfig GetSelectedSubStackOverlaySettings(BranchSectionStackViewModel stack)
        {
            // A blank section has no sub-stacks to pick out, so the full section outline is
            // returned instead.
            if (Model.IsBlank)
            {
                return GetSectionOutline();
            }

            if (substackOverlayConfig.ContainsKey(stack))
            {
                return substackOverlayConfig[stack];
            }

            var layers = new List<LayerRender>();
            foreach (var layerRender in layerRenders)
            {
                // Air-gap layers are never part of a sub-stack outline.
                if (layerRender.Model.IsAirGap)
                {
                    continue;
                }

                // Only layers whose id has a StackId equal to the stack's LayerStackId belong to
                // it; layers without an id are skipped.
                if (layerRender.Model.LayerId.HasValue && layerRender.Model.LayerId.Value.StackId == stack.LayerStackId)
                {
                    layers.Add(layerRender);
                }
            }

            if (layers.Count > 0)
            {
                var firstLayer = layers.First();
                // Row offset of the first matching layer, i.e. the SizeRation sum of all section
                // layers above it. For sizes [2,1,3] with the match on the third layer this gives
                // 3, so neighbour lookups start at row 3.
                int positions = Model.Layers.TakeWhile(x => x != firstLayer.Model).Sum(x => x.SizeRation);
                // The geometry has y = 0 at the first matching layer, so Top comes from that
                // layer's canvas position, while Left is the stack's own.
                var settings = new OverlayConfig
                {
                    Geometry = GetGeometry(layers.Select(x => x.Model).ToList(), positions),
                    Left = Canvas.GetLeft(this),
                    Top = Canvas.GetTop(firstLayer)
                };
                substackOverlayConfig.Add(stack, settings);
                return settings;
            }

            // A null result is not cached, so a stack with no layers here is searched again on
            // every call.
            return null;
        }

        /// <summary>
        /// Start of the left edge for a shape whose first layer is model. An own left intrusion
        /// gives -IntrusionOffset and sets hasIntrusionBefore. Otherwise, if the parent section's
        /// layer at row processedLayers has a right intrusion, the edge starts indented at
        /// +IntrusionOffset, connectedSectionIntrusion is set and that layer is returned through
        /// connectedLayer. If neither applies the edge starts at 0; widthDelta shifts every case
        /// left.
        /// </summary>
        private Point GetStartPointLeft(LayerSectionViewModel model, int processedLayers, ref bool hasIntrusionBefore, ref bool connectedSectionIntrusion, out LayerSectionViewModel connectedLayer, double widthDelta = 0.0)
        {
            connectedLayer = null;
            if (model.HasLeftIntrusion)
            {
                hasIntrusionBefore = true;
                return new Point(-IntrusionOffset - widthDelta, 0.0);
            }

            var connectedSection = availableSections.FirstOrDefault(x => x.Id == Model.ParentSectionId);
            var connectedSectionsLayer = GetLayerByPosition(processedLayers, connectedSection);
            if (connectedSectionsLayer != null && connectedSectionsLayer.HasRightIntrusion)
            {
                connectedSectionIntrusion = true;
                connectedLayer = connectedSectionsLayer;
                return new Point(IntrusionOffset - widthDelta, 0.0);
            }

            return new Point(-widthDelta, 0.0);
        }

        /// <summary>
        /// Mirror of GetStartPointLeft for the right edge, measured from LayerStackRenderWidth: an
        /// own right intrusion gives 364, a left intrusion from the child section's layer at that
        /// row gives 316, and otherwise 340. widthDelta is added, so -1 moves each case one unit
        /// in.
        /// </summary>
        private Point GetStartPointRight(LayerSectionViewModel model, int processedLayers, ref bool hasIntrusionBefore, ref bool connectedSectionIntrusion, out LayerSectionViewModel connectedLayer, double widthDelta = 0.0)
        {
            connectedLayer = null;
            if (model.HasRightIntrusion)
            {
                hasIntrusionBefore = true;
                return new Point(LayerStackRenderWidth + IntrusionOffset + widthDelta, 0.0);
            }

            var connectedSection = availableSections.FirstOrDefault(x => x.ParentSectionId == Model.Id);
            var connectedSectionsLayer = GetLayerByPosition(processedLayers, connectedSection);
            if (connectedSectionsLayer != null && connectedSectionsLayer.HasLeftIntrusion)
            {
                connectedSectionIntrusion = true;
                connectedLayer = connectedSectionsLayer;
                return new Point(LayerStackRenderWidth - IntrusionOffset + widthDelta, 0.0);
            }

            return new Point(LayerStackRenderWidth + widthDelta, 0.0);
        }

        /// <summary>
        /// Gives one critical overlay per source stack that has errors or is overlapped, covering
        /// that stack's non-air-gap layers in this section.
        /// </summary>
        public IList<ValidationOverlayConfig> GetInvalidStacksOverlaySettings()
        {
            var settings = new List<ValidationOverlayConfig>();
            // Groups layer renders by their source stack, keeping top-to-bottom order inside each
            // group.
            var layers = new Dictionary<IBranchSectionStackData, List<LayerRender>>();
            foreach (var layerRender in layerRenders)
            {
                if (layerRender.Model.IsAirGap || layerRender.Model.SourceStack == null)
                {
                    continue;
                }

                if (!layers.ContainsKey(layerRender.Model.SourceStack))
                {
                    layers.Add(layerRender.Model.SourceStack, new List<LayerRender>());
                }
                layers[layerRender.Model.SourceStack].Add(layerRender);
            }

            foreach (var data in layers)
            {
                // Only view-model stacks carry the HasErrors and IsOverlapped flags tested below;
                // other stack data is skipped.
                if (!(data.Key is BranchSectionStackViewModel stack))
                {
                    continue;
                }

                var stackLayers = data.Value;
                if (stackLayers.Count == 0)
                {
                    continue;
                }

                if (!stack.HasErrors && !stack.IsOverlapped)
                {
                    continue;
                }

                var firstLayer = stackLayers[0];
                // Same row offset as in GetSelectedSubStackOverlaySettings: the sizes of all
                // section layers above the group's first layer.
                int positions = Model.Layers.TakeWhile(x => x != firstLayer.Model).Sum(x => x.SizeRation);
                // Left is offset by 1 and Top by 2, while the deltas pull the right and bottom
                // edges in by 1.
                settings.Add(new ValidationOverlayConfig
                {
                    Geometry = GetGeometry(stackLayers.Select(x => x.Model).ToList(), positions, -1.0, -1.0),
                    Left = Canvas.GetLeft(this) + 1.0,
                    Top = Canvas.GetTop(firstLayer) + 2.0,
                    IsCritical = true,
                    Reason = stack.IsOverlapped ? Properties.Resources.UIBoard_Validations_StacksOverlapped : Properties.Resources.UIBoard_Validations_LayerStackConnectionError,
                });
            }
            return settings;
        }

        /// <summary>
        /// Gives one overlay per layer with a materials mismatch, showing the layer's own reason.
        /// IsCritical is the inverse of IsNotCriticalMaterialsMismatch.
        /// </summary>
        public IList<ValidationOverlayConfig> GetMaterialsMismatchedLayersSettings()
        {
            var settings = new List<ValidationOverlayConfig>();
            // Running row offset. Every render adds its SizeRation whether or not it gets an
            // overlay, so at each step positions equals the rows above the current layer.
            int positions = 0;
            foreach (var layerRender in layerRenders)
            {
                if (!layerRender.Model.IsMaterialsMismatched || layerRender.Model.IsAirGap || layerRender.Model.SourceStack == null || layerRender.Model.SizeRation == 0)
                {
                    positions += layerRender.Model.SizeRation;
                    continue;
                }

                settings.Add(new ValidationOverlayConfig
                {
                    Geometry = GetGeometry(new List<LayerSectionViewModel>{layerRender.Model}, positions, -1.0, -1.0),
                    Left = Canvas.GetLeft(this) + 1.0,
                    Top = Canvas.GetTop(layerRender) + 2.0,
                    IsCritical = !layerRender.Model.IsNotCriticalMaterialsMismatch,
                    Reason = layerRender.Model.MaterialMismatchReason,
                });
                positions += layerRender.Model.SizeRation;
            }
            return settings;
        }

        /// <summary>
        /// Same walk as GetMaterialsMismatchedLayersSettings, but for layers with errors. Electric
        /// layers are marked critical, and no reason text is set.
        /// </summary>
        public IList<ValidationOverlayConfig> GetLayersWithErrorsOverlaySettings()
        {
            var settings = new List<ValidationOverlayConfig>();
            int positions = 0;
            foreach (var layerRender in layerRenders)
            {
                if (!layerRender.Model.HasErrors || layerRender.Model.IsAirGap || layerRender.Model.SourceStack == null || layerRender.Model.SizeRation == 0)
                {
                    positions += layerRender.Model.SizeRation;
                    continue;
                }

                settings.Add(new ValidationOverlayConfig
                {
                    Geometry = GetGeometry(new List<LayerSectionViewModel>{layerRender.Model}, positions, -1.0, -1.0),
                    Left = Canvas.GetLeft(this) + 1.0,
                    Top = Canvas.GetTop(layerRender) + 2.0,
                    IsCritical = layerRender.Model.IsElectric,
                });
                positions += layerRender.Model.SizeRation;
            }

            return settings;
        }

        /// <summary>
        /// Built on the first call from all of Model.Layers; nothing in this class clears it, so
        /// later calls return the same object.
        /// </summary>
        public OverlayConfig GetSectionOutline()
        {
            return SectionOverlayConfig ?? (SectionOverlayConfig = new OverlayConfig
            {
                Geometry = GetGeometry(Model.Layers),
                Left = Canvas.GetLeft(this),
                Top = Canvas.GetTop(this),
            });
        }

        /// <summary>
        /// Traces a closed polygon around consecutive layers, with y = 0 at the top of the first
        /// one. processedPositions starts as that layer's row offset in the section and grows by
        /// each layer's SizeRation, so neighbour lookups compare rows at the same height. Left-edge
        /// corners collect in leftPoints top to bottom, right-edge corners in rightPoints, and the
        /// two are joined at the bottom.
        /// </summary>
        private PathGeometry GetGeometry(IList<LayerSectionViewModel> layers, int processedPositions, double widthDelta = 0.0, double heightDelta = 0.0)
        {
            var geometry = new PathGeometry();
            PathFigure figure = new PathFigure();

            // The parent section supplies the left neighbour and the child section the right one.
            var section = availableSections.FirstOrDefault(x => x.Id == Model.ParentSectionId);
            var connectedSection = availableSections.FirstOrDefault(x => x.ParentSectionId == Model.Id);

            bool hasIntrusionBefore = false;
            bool hasIntrusionBeforeR = false;

            bool connectedSectionIntrusionL = false;
            bool connectedSectionIntrusionR = false;

            // layers must hold at least one entry; every caller here ensures that.
            var firstLayer = layers.First();

            LayerSectionViewModel connectedLayerL, connectedLayerR;
            // Only the right edge receives widthDelta, so the left start point is never shifted.
            var p = GetStartPointLeft(firstLayer, processedPositions, ref hasIntrusionBefore, ref connectedSectionIntrusionL, out connectedLayerL);
            var t = GetStartPointRight(firstLayer, processedPositions, ref hasIntrusionBeforeR, ref connectedSectionIntrusionR, out connectedLayerR, widthDelta);

            figure.StartPoint = new Point(p.X, p.Y);
            var leftPoints = new List<Point> {p};
            var rightPoints = new List<Point> { t };

            // The first layer starts indented by a neighbour layer with fewer rows. The flag is
            // cleared, and CreateCurveForLayers works out how far the indent runs.
            if (connectedLayerL != null && firstLayer.SizeRation > connectedLayerL.SizeRation)
            {
                connectedSectionIntrusionL = false;
                p = CreateCurveForLayers(p, firstLayer, connectedLayerL, leftPoints, IntrusionOffset, processedPositions, section, true);
            }
            else
            {
                // Otherwise the edge drops by the layer's full height, 22 per SizeRation unit.
                p = new Point(p.X, p.Y + firstLayer.SizeRation * 22.0);
            }

            if (connectedLayerR != null && firstLayer.SizeRation > connectedLayerR.SizeRation)
            {
                connectedSectionIntrusionR = false;
                t = CreateCurveForLayers(t, firstLayer, connectedLayerR, rightPoints, -IntrusionOffset, processedPositions, connectedSection, true);
            }
            else
            {
                t = new Point(t.X, t.Y + firstLayer.SizeRation * 22.0);
            }
            processedPositions += firstLayer.SizeRation;

            foreach (var layerModel in layers.Skip(1))
            {
                // A layer with its own intrusion on a side pushes that edge out. Other layers may
                // pull the edge back or follow a neighbour's intrusion.
                p = layerModel.HasLeftIntrusion ? ExpandIntrusionCurveIfRequired(p, layerModel, leftPoints, -IntrusionOffset, ref hasIntrusionBefore) : 
                    CollapseIntrusionCurveIfRequired(p, layerModel, leftPoints, IntrusionOffset, processedPositions, section, false, ref hasIntrusionBefore, ref connectedSectionIntrusionL);
                t = layerModel.HasRightIntrusion ? ExpandIntrusionCurveIfRequired(t, layerModel, rightPoints, IntrusionOffset, ref hasIntrusionBeforeR) : 
                    CollapseIntrusionCurveIfRequired(t, layerModel, rightPoints, -IntrusionOffset, processedPositions, connectedSection, true, ref hasIntrusionBeforeR, ref connectedSectionIntrusionR);

                processedPositions += layerModel.SizeRation;
            }

            // heightDelta moves only the two bottom corners.
            p = new Point(p.X, p.Y + heightDelta);
            t = new Point(t.X, t.Y + heightDelta);

            leftPoints.Add(p);
            rightPoints.Add(t);
            // Reversing makes the right edge run bottom to top, so the points form one loop: down
            // the left, across the bottom from p to t, up the right and back to the start.
            rightPoints.Reverse();

            var segmentPoints = new List<Point>();
            segmentPoints.AddRange(leftPoints);
            segmentPoints.AddRange(new[]{ p, t});
            segmentPoints.AddRange(rightPoints);
            segmentPoints.Add(figure.StartPoint);

            figure.Segments.Add(new PolyLineSegment(segmentPoints, true));
            geometry.Figures.Add(figure);
            return geometry;
        }

        /// <summary>
        /// Handles a layer that starts indented by a neighbour layer with fewer rows. Each
        /// following neighbour layer that also intrudes extends the indent and counts as one row of
        /// diff. Example: a 3-row layer next to a 1-row neighbour gives diff 2. If the next
        /// neighbour layer intrudes and the one after does not, newLayers is 1 and diff 1, so the
        /// edge drops 44, steps by -delta, then drops 22.
        /// </summary>
        private Point CreateCurveForLayers(Point lastPoint, LayerSectionViewModel layer, LayerSectionViewModel connectedLayer, IList<Point> points, double delta, int processedPositions, BranchSectionViewModel section, bool checkLeftConnection)
        {
            var diff = layer.SizeRation - connectedLayer.SizeRation;
            int newLayers = 0;
            // The loop leaves by break with diff still counting the rows the indent does not
            // cover.
            for (;diff > 0; diff--)
            {
                var lc = GetLayerByPosition(processedPositions + connectedLayer.SizeRation + newLayers, section);
                if (lc == null)
                {
                    break;
                }

                var hasNext = checkLeftConnection ? lc.HasLeftIntrusion : lc.HasRightIntrusion;
                if (!hasNext)
                {
                    break;
                }

                newLayers += 1;
            }

            // All extra rows are covered: the edge stays indented for the full layer height.
            if (diff <= 0)
            {
                return new Point(lastPoint.X, lastPoint.Y + layer.SizeRation * 22.0);
            }

            // Adds the corners: drop to the end of the covered rows, step back by delta, then
            // return the point after the remaining diff rows.
            points.Add(lastPoint);
            lastPoint = new Point(lastPoint.X, lastPoint.Y + (connectedLayer.SizeRation + newLayers) * 22.0);
            points.Add(lastPoint);
            lastPoint = new Point(lastPoint.X - delta, lastPoint.Y);
            points.Add(lastPoint);
            return new Point(lastPoint.X, lastPoint.Y + diff * 22.0);
        }

        /// <summary>
        /// Outline of the whole section including the header block. The shape starts at the top
        /// corners (0,0) and (340,0). The layer edges begin below the headers at header count × 22,
        /// i.e. 110 with five headers, and the row count starts at 0.
        /// </summary>
        private PathGeometry GetGeometry(IList<LayerSectionViewModel> layers)
        {
            var geometry = new PathGeometry();
            PathFigure figure = new PathFigure();

            var p = new Point(0.0, infoColumnRenders.Count * 22.0);
            var t = new Point(LayerStackRenderWidth, infoColumnRenders.Count * 22.0);

            var section = availableSections.FirstOrDefault(x => x.Id == Model.ParentSectionId);
            var connectedSection = availableSections.FirstOrDefault(x => x.ParentSectionId == Model.Id);

            var leftPoints = new List<Point>{new Point()};
            var rightPoints = new List<Point>{new Point(LayerStackRenderWidth, 0.0)};

            int processedPositions = 0;
            bool hasIntrusionBefore = false;
            bool hasIntrusionBeforeR = false;

            bool connectedSectionIntrusionL = false;
            bool connectedSectionIntrusionR = false;

            foreach (var model in layers)
            {
                p = model.HasLeftIntrusion ? ExpandIntrusionCurveIfRequired(p, model, leftPoints, -IntrusionOffset, ref hasIntrusionBefore) : 
                    CollapseIntrusionCurveIfRequired(p, model, leftPoints, IntrusionOffset, processedPositions, section, false, ref hasIntrusionBefore, ref connectedSectionIntrusionL);
                t = model.HasRightIntrusion ? ExpandIntrusionCurveIfRequired(t, model, rightPoints, IntrusionOffset, ref hasIntrusionBeforeR) : 
                    CollapseIntrusionCurveIfRequired(t, model, rightPoints, -IntrusionOffset, processedPositions, connectedSection, true, ref hasIntrusionBeforeR, ref connectedSectionIntrusionR);

                processedPositions += model.SizeRation;
            }

            leftPoints.Add(p);
            rightPoints.Add(t);
            rightPoints.Reverse();

            var segmentPoints = new List<Point>();
            segmentPoints.AddRange(leftPoints);
            segmentPoints.AddRange(new[]{ p, t});
            segmentPoints.AddRange(rightPoints);
            segmentPoints.Add(new Point());

            figure.Segments.Add(new PolyLineSegment(segmentPoints, true));
            geometry.Figures.Add(figure);
            return geometry;
        }

        /// <summary>
        /// Moves an edge down past a layer with no intrusion of its own on this side. delta is the
        /// step that undoes an own intrusion: +24 on the left, -24 on the right. hasIntrusionBefore
        /// means the edge is currently pushed out by this section's layer;
        /// connectedSectionIntrusion means a neighbour's layer has pulled it in.
        /// </summary>
        private Point CollapseIntrusionCurveIfRequired(Point lastPoint, LayerSectionViewModel layer, IList<Point> points, double delta, int processedPositions, BranchSectionViewModel section, bool checkLeftConnection, ref bool hasIntrusionBefore, ref bool connectedSectionIntrusion)
        {
            // The previous layer intruded: step back to the normal line and drop by this layer's
            // height. Neighbour intrusions are not checked in this case.
            if (hasIntrusionBefore)
            {
                points.Add(lastPoint);
                points.Add(new Point(lastPoint.X + delta, lastPoint.Y));
                hasIntrusionBefore = false;
                return new Point(lastPoint.X + delta, lastPoint.Y + layer.SizeRation * 22.0);
            }

            hasIntrusionBefore = false;
            var connectedSectionsLayer = GetLayerByPosition(processedPositions, section);
            // checkLeftConnection picks which side of the neighbour layer at this row is tested.
            var hasConnectedIntrusion = connectedSectionsLayer != null && (checkLeftConnection ? connectedSectionsLayer.HasLeftIntrusion : connectedSectionsLayer.HasRightIntrusion);
            if (hasConnectedIntrusion)
            {
                // Already indented: keep the indent. For a layer taller than the neighbour layer,
                // run the same extension count as CreateCurveForLayers and step back out after the
                // covered rows if some remain.
                if (connectedSectionIntrusion)
                {
                    if (layer.SizeRation > connectedSectionsLayer.SizeRation)
                    {
                        var diff = layer.SizeRation - connectedSectionsLayer.SizeRation;
                        int newLayers = 0;
                        for (; diff > 0; diff--)
                        {
                            var lc = GetLayerByPosition(processedPositions + connectedSectionsLayer.SizeRation + newLayers, section);
                            if (lc == null)
                            {
                                break;
                            }

                            var hasNext = checkLeftConnection ? lc.HasLeftIntrusion : lc.HasRightIntrusion;
                            if (!hasNext)
                            {
                                break;
                            }
                            ++newLayers;
                        }

                        if (diff > 0)
                        {
                            connectedSectionIntrusion = false;
                            points.Add(lastPoint);
                            lastPoint = new Point(lastPoint.X, lastPoint.Y + (connectedSectionsLayer.SizeRation + newLayers) * 22.0);
                            points.Add(lastPoint);
                            lastPoint = new Point(lastPoint.X - delta, lastPoint.Y);
                            points.Add(lastPoint);
                            return new Point(lastPoint.X, lastPoint.Y + diff * 22.0);
                        }
                    }
                    connectedSectionIntrusion = true;
                    return new Point(lastPoint.X, lastPoint.Y + layer.SizeRation * 22.0);
                }

                // A neighbour intrusion starts at this row: step in by delta and mark the edge as
                // indented.
                points.Add(lastPoint);
                points.Add(new Point(lastPoint.X + delta, lastPoint.Y));
                connectedSectionIntrusion = true;
                return new Point(lastPoint.X + delta, lastPoint.Y + layer.SizeRation * 22.0);
            }

            // The neighbour intrusion has ended: step back out by -delta and clear the flag.
            if (connectedSectionIntrusion)
            {
                points.Add(lastPoint);
                points.Add(new Point(lastPoint.X - delta, lastPoint.Y));
                connectedSectionIntrusion = false;
                return new Point(lastPoint.X - delta, lastPoint.Y + layer.SizeRation * 22.0);
            }

            connectedSectionIntrusion = false;
            return new Point(lastPoint.X, lastPoint.Y + layer.SizeRation * 22.0);
        }

        /// <summary>
        /// Handles a layer with its own intrusion on this side. The first such layer adds a corner
        /// stepping out by delta (-24 on the left, +24 on the right); while hasIntrusionBefore is
        /// set, later ones just continue downward.
        /// </summary>
        private Point ExpandIntrusionCurveIfRequired(Point lastPoint, LayerSectionViewModel layer, IList<Point> points, double delta, ref bool hasIntrusionBefore)
        {
            if (hasIntrusionBefore)
            {
                hasIntrusionBefore = true;
                return new Point(lastPoint.X, lastPoint.Y + layer.SizeRation * 22.0);
            }

            points.Add(lastPoint);
            points.Add(new Point(lastPoint.X + delta, lastPoint.Y));
            hasIntrusionBefore = true;
            return new Point(lastPoint.X + delta, lastPoint.Y + layer.SizeRation * 22.0);
        }

        /// <summary>
        /// Returns the neighbour section's layer covering row position. Returns null when there is
        /// no section, the section reports no intrusion, or the row lies past its last layer.
        /// Example: sizes [2,1,3] and position 2 give 2-2 = 0, then 0-1 = -1, so the second layer
        /// is returned.
        /// </summary>
        private LayerSectionViewModel GetLayerByPosition(int position, BranchSectionViewModel section)
        {
            if (section == null || !section.HasIntrusion)
            {
                return null;
            }

            foreach (var layer in section.Layers)
            {
                position -= layer.SizeRation;
                if (position < 0)
                {
                    return layer;
                }
            }

            return null;
        }

        /// <summary>
        /// Plain rectangle from the origin to width by height, closed back at the origin.
        /// </summary>
        private PathGeometry GetGeometry(double width, double height)
        {
            var geometry = new PathGeometry();
            PathFigure figure = new PathFigure();

            var points = new List<Point> { new Point(0, 0), new Point(width, 0), new Point(width, height), new Point(0, height), new Point(0, 0) };
            figure.Segments.Add(new PolyLineSegment(points, true));
            geometry.Figures.Add(figure);
            return geometry;
        }

        #endregion
    }
}
