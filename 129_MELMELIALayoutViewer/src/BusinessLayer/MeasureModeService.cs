using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Controls.Settings;
using MELMELIA.LayoutViewer.PresentationLayer;
using MELMELIA.LayoutViewer.Shapes;
using Component = MELMELIA.LayoutViewer.Shapes.Component;
using Layer = MELMELIA.Odb.Layer;
using Point = System.Drawing.Point;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    class MeasureModeService : ModeServiceBase
    {
        public MeasureModeService(ILayoutForm layoutForm, GeometrySelector geometrySelector,
            IRenderTaskManager renderTaskManager, IndexedGeometryCache indexingCache,
            IRenderer renderer, LayoutViewerState layoutViewerState,
            ILayerSelector layerSelector, Factory direct2dFactory) 
            : base(layoutForm, geometrySelector, renderTaskManager, renderer)
        {
            this.indexingCache = indexingCache;
            this.m_layoutViewerState = layoutViewerState;
            this.layerSelector = layerSelector;
            this.direct2dFactory = direct2dFactory;
        }

        protected override void Dispose(bool disposing)
        {
            // Caches are cleared only once, and only on an explicit dispose, not from a finaliser.
            if (!isDisposed & disposing)
            {
                ClearGeometryCaches();
            }
            // Set after the caches are cleared so GetCompoundGeometry stops adding entries that
            // would never be disposed.
            this.isDisposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Run whenever the mouse is clicked while in Measure Mode
        /// </summary>
        /// <param name="p"></param>
        public override Task OnMouseDownAsync(Point p)
        {
            this.m_layoutForm.ToolStripStatusLabel.Text = "Measuring";
            // Alt-click starts a pan instead of a selection, so only the pan origin is recorded.
            if ((Control.ModifierKeys & Keys.Alt) != 0)
            {
                this.mouseLastPanPosition = p;
                return Task.CompletedTask;
            }

            Vector2 mousePosition = this.m_renderer.GetMousePosition(p);
            var (nearestSelectable, nearestPosition) = this.m_geometrySelector
                .FindNearestSelectable(this.m_layoutViewerState.MeasureSelectionType, mousePosition);

            DisplayToolTip(nearestPosition, nearestSelectable);

            // Both frozen or both unfrozen means a measurement is finished or not begun, so the
            // click starts a new one on the left.
            if (this.isLeftFrozen == this.isRightFrozen) // Select left
            {
                this.leftSelected = nearestSelectable;
                this.rightSelected = null;
                this.isLeftFrozen = true;
                this.isRightFrozen = false;

                // Take a snapshot of the MeasureSelectionType, so in StateChanged() we can check whether a new selection
                // type is actually being chosen from the ComboBox, or whether it is out of date because the user has
                // just changed the selection type of the already-selected left-hand measure point.
                this.leftSelectionType = this.m_layoutViewerState.MeasureSelectionType;
            }
            else // Select Right
            {
                this.rightSelected = nearestSelectable;
                this.isLeftFrozen = true;
                this.isRightFrozen = true;
            }

            // A click measures with the fine tolerance; mouse moves use the coarse one to stay
            // responsive.
            this.SelectAndMeasure(nearestSelectable, Accuracy.Accurate);
            if (this.isLeftFrozen && this.isRightFrozen)
            {
                this.ZoomToSelection();
            }            
            SetTransients();
            return this.m_renderer.PaintWindowAsync();
        }

        public override Task OnMouseMoveAsync(Point p)
        {
            Vector2 mousePosition = this.m_renderer.GetMousePosition(p);
            var (nearestSelectable, nearestPosition) = this.m_geometrySelector
                .FindNearestSelectable(this.m_layoutViewerState.MeasureSelectionType, mousePosition);

            DisplayToolTip(nearestPosition, nearestSelectable);

            // Once both ends are frozen, moving the mouse no longer changes the measurement until
            // the next click.
            if (!this.isLeftFrozen || !this.isRightFrozen) // Update live measurement
            {
                this.SelectAndMeasure(nearestSelectable, Accuracy.Default);
            }

            SetTransients();
            return this.m_renderer.PaintWindowAsync();
        }

        public override Task OnMouseUpAsync(Point p)
        {
            // Ends any pan by applying the accumulated offset at the current zoom.
            Vector2 offset = this.m_renderer.GetOffsetOnPanMouseUp();
            this.m_renderer.UpdateView(new RenderView(this.m_renderer.Zoom, offset));

            this.m_renderTaskManager.Redraw(null);
            return Task.CompletedTask;
        }

        public override async Task OnLeftMouseMoveAsync(Point p)
        {
            if ((Control.ModifierKeys & Keys.Alt) != 0)
            {
                await this.m_renderer.PanMouseMoveAsync(this.mouseLastPanPosition,p);
                this.mouseLastPanPosition = p;
            }
        }

        /// <summary>
        /// Creates the MeasureDialog
        /// </summary>
        public override void Enter()
        {
            // Event handlers attached here are removed in Exit before the dialog is disposed.
            this.m_measureDialog = new MeasureDialog(new NullFormLayoutSettings(), m_layoutViewerState);
            this.m_measureDialog.SelectLeft += this.Dialog_SelectLeft;
            this.m_measureDialog.SelectRight += Dialog_SelectRight;

            // Shows the MeasureDialog window
            this.m_measureDialog.Show((IWin32Window)this.m_layoutForm);
        }

        /// <summary>
        /// Closes the MeasureDialog and any other stuff that needs closing.
        /// </summary>
        public override void Exit()
        {
            // Clearing the selections before SetTransients removes their highlight from the view.
            this.leftSelected = this.rightSelected = this.tempSelected = null;
            this.SetTransients();
            this.m_renderer.Transients.MeasureLine = null;

            this.m_measureDialog.SelectLeft -= Dialog_SelectLeft;
            this.m_measureDialog.SelectRight -= Dialog_SelectRight;
            this.m_measureDialog.Dispose();
        }

        public override void StateChanged()
        {
            var selectionType = this.m_layoutViewerState.SelectionType;
            
            // This handler is also triggered when the Measure Selection Type is changed by the user
            if (selectionType != (tempSelected?.Type))
            {
                SelectAndMeasure(null, this.currentAccuracy);
            }
            else
            {
                // If not, just measure.
                Measure();
            }
        }

        private void ZoomToSelection()
        {
            // Zooms only when Measure produced a line; a zero-length line gives an empty
            // rectangle.
            if (this.m_renderer.Transients.MeasureLine.HasValue)
            {
                var line = this.m_renderer.Transients.MeasureLine.Value;
                var minX = Math.Min(line.Start.X, line.End.X);
                var maxX = Math.Max(line.Start.X, line.End.X);
                var minY = Math.Min(line.Start.Y, line.End.Y);
                var maxY = Math.Max(line.Start.Y, line.End.Y);

                RectangleF rect = new RectangleF(minX, minY, maxX - minX, maxY - minY);
                this.m_renderer.FindRectangleF(rect);
            }
        }

        /// <summary>
        /// Measures from one selection to another.
        /// </summary>
        private void Measure()
        {
            // Nothing is measured outside Measure mode or until both ends are selected.
            if (this.m_layoutViewerState.MouseMode != MouseMode.Measure 
                || this.leftSelected == null || this.rightSelected == null)
                return;

            // Set the text labels in the measure dialog
            this.m_measureDialog.SetLabels(this.GetDisplayString(this.leftSelected), this.leftSelected?.Type, 
                this.GetDisplayString(this.rightSelected), this.rightSelected?.Type);

            List<FormattedMeasurement> perLayerList = new List<FormattedMeasurement>();
            // Start value larger than any real distance, so the first layer measured always sets
            // the drawn line.
            var minDistance = 1e100;

            // Clear previous transient
            this.m_renderer.Transients.MeasureLine = null;

            // If measurement is being made between anything and a point, then different layers should not affect
            // the result, instead measure once and apply measurement across all layers.
            Vector2? leftPoint = this.MaybePoint(this.leftSelected);
            Vector2? rightPoint = this.MaybePoint(this.rightSelected);
            // Two points give the same distance on every layer, so one result with "--" as the
            // layer name is listed.
            if (leftPoint.HasValue && rightPoint.HasValue)
            {
                this.m_renderer.Transients.MeasureLine = (leftPoint.Value, rightPoint.Value);
                minDistance = Vector2.Distance(leftPoint.Value, rightPoint.Value);
                UpdatePerLayerList(perLayerList, "--", minDistance, leftPoint.Value, rightPoint.Value);
                this.m_measureDialog.SetLayerDistances(perLayerList);
                return;
            }
           
            // With one point, the distance is from that point to the other item's outline on each
            // selected layer.
            if (leftPoint.HasValue || rightPoint.HasValue)
            {
                // The non-point side supplies the geometry, and the point is whichever side has
                // one.
                var geometry = this.GetCompoundGeometry(leftPoint.HasValue ? this.rightSelected : this.leftSelected);
                var point = rightPoint ?? leftPoint.Value;

                foreach (var layer in this.layerSelector.SelectedLayers)
                {
                    // If RenderOption.Pinstack is not selected there might be nothing on some layers
                    if (!geometry.ContainsKey(layer))
                        continue;

                    var distance = geometry[layer].GetPointDistance(this.indexingCache, point, out Vector2 nearest);
                    // The drawn line follows the smallest distance over all layers, while every
                    // layer is still listed.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        this.m_renderer.Transients.MeasureLine = (point, nearest);
                    }

                    this.UpdatePerLayerList(perLayerList, layer, distance, point, nearest);
                }
                this.m_measureDialog.SetLayerDistances(perLayerList);
                return;
            }

            IDictionary<string, Geometry> leftGeometry = this.GetCompoundGeometry(this.leftSelected);
            IDictionary<string, Geometry> rightGeometry = this.GetCompoundGeometry(this.rightSelected);
            // Layers where either item has no geometry are skipped, so the list can be empty.
            foreach (var layer in this.layerSelector.SelectedLayers)
            {
                // If RenderOption.Pinstack is not selected there might be nothing on some layers
                if (!rightGeometry.ContainsKey(layer) || !leftGeometry.ContainsKey(layer))
                    continue;

                // measure between two physical objects
                var distance = leftGeometry[layer].GetDistance(rightGeometry[layer], this.indexingCache,
                    out Vector2 p1, out Vector2 p2);

                if (distance < minDistance)
                {
                    minDistance = distance;
                    this.m_renderer.Transients.MeasureLine = (p1, p2);
                }

                this.UpdatePerLayerList(perLayerList, layer, distance, p1, p2);
            }
            this.m_measureDialog.SetLayerDistances(perLayerList);
        }

        /// <summary>
        /// Returns a single position for the selection when it is treated as a point, or null when
        /// it must be measured by its geometry.
        /// </summary>
        private Vector2? MaybePoint(ISelectable sel)
        {
            Vector2? maybePointSelection = null;
            
            // The left side uses the selection type saved when it was clicked, so changing the
            // combo box afterwards affects only the right side.
            SelectionType type = (sel == this.leftSelected) ? this.leftSelectionType : m_layoutViewerState.MeasureSelectionType;
            switch (type)
            {
                // Components and pins are measured from their centre point; nets always keep their
                // geometry.
                case SelectionType.ComponentsOrPins when !(sel is SelectableNet):
                    maybePointSelection = (Vector2?)this.m_geometrySelector.GetCentrePoint(sel);
                    break;

                case SelectionType.Points when sel is SelectablePoint:
                    maybePointSelection =  ((SelectablePoint) sel).Point;
                    break;
            }
            return maybePointSelection;
        }

        /// <summary>
        /// Updates the Measure dialog's per-layer list of measurements
        /// </summary>
        /// <param name="perLayerList">The collection of per-layer measurements</param>
        /// <param name="layerName">Name of the layer the measurement is being made on.</param>
        /// <param name="distance">The distance to measure</param>
        /// <param name="point1">The absolute position of the start of the line being measured</param>
        /// <param name="point2">The absolute position of the end of the line being measured</param>
        private void UpdatePerLayerList(List<FormattedMeasurement> perLayerList, string layerName, double distance, Vector2 point1, Vector2 point2)
        {
            var everyDistance = new FormattedMeasurement(this.m_layoutViewerState, layerName, distance, point1, point2);
            perLayerList.Add(everyDistance);
        }

        /// <summary>
        /// Updates whichever side is not yet frozen with the hovered item, then measures once both
        /// sides are set.
        /// </summary>
        private void SelectAndMeasure(ISelectable nearestSelectable, Accuracy accuracy = Accuracy.Default)
        {
            // Saved so that StateChanged and GetCompoundGeometry reuse the accuracy of the last
            // selection.
            this.currentAccuracy = accuracy;
            // Update the tree view to match the selection made.
            this.SetCircuitViewItem(nearestSelectable);

            this.tempSelected = nearestSelectable;
            if (!this.isLeftFrozen)
            {
                this.leftSelected = this.tempSelected;
            }
            else if (!this.isRightFrozen)
            {
                this.rightSelected = this.tempSelected;
            }

            if (this.leftSelected != null && this.rightSelected != null)
            {
                this.Measure();
            }
            else
            {
                // set labels except for the "to" panel
                this.m_measureDialog.SetLabels(this.GetDisplayString(this.leftSelected), this.leftSelected?.Type, 
                    this.GetDisplayString(this.rightSelected), this.rightSelected?.Type);
                
                this.m_measureDialog.ClearLayerDistances();
                this.m_renderer.Transients.MeasureLine = null;
            }
        }

        /// <summary>
        /// Makes the previous right item the new left one, so the next click picks a new right end.
        /// </summary>
        private void Dialog_SelectRight(object sender, EventArgs e)
        {
            // isLeftFrozen stays true, so mouse moves and the next click now fill the right side.
            this.leftSelected = this.rightSelected;
            this.rightSelected = null;
            this.isRightFrozen = false;
            this.SetTransients();
            this.m_renderTaskManager.Redraw(this.m_renderer.PaintWindowAsync);
            this.StateChanged();
        }

        /// <summary>
        /// Keeps the left item and lets the right side be picked again.
        /// </summary>
        private void Dialog_SelectLeft(object sender, EventArgs e)
        {
            this.rightSelected = null;
            this.isRightFrozen = false;
            this.SetTransients();
            this.m_renderTaskManager.Redraw(this.m_renderer.PaintWindowAsync);
            this.StateChanged();
        }

        /// <summary>
        /// Gets a string that summarises the selectable - can be by the reference of the selectable (if it has one),
        /// or the point of the selectable (if it has a point).
        /// </summary>
        /// <param name="selectable"></param>
        /// <returns>string telling the user what item is currently being measured</returns>
        private string GetDisplayString(ISelectable selectable)
        {
            // An empty selection shows as an empty label in the dialog.
            if (selectable == null)
            {
                return "";
            }

            // If a point is participating in the measure, the absolute location of it can be displayed.
            if (selectable is SelectablePoint point) 
            {
                var x = point.Point.X;
                var y = point.Point.Y;
                return string.Format("({0}, {1})", UnitsExtensions.GetRoundedString(this.m_layoutViewerState.Units, x, 2),
                    UnitsExtensions.GetRoundedString(this.m_layoutViewerState.Units, y, 2));
            }

            // In every other case we just need the selectable's reference
            return selectable.Reference;
        }

        /// <summary>
        /// Builds, per enabled layer name, one path holding all of the selectable's shapes, reusing
        /// and filling the cache of the current accuracy.
        /// </summary>
        private IDictionary<string, Geometry> GetCompoundGeometry(ISelectable selectable)
        {
            (float flatTolerance, var cache) = this.AdjustAccuracy();
            if (!cache.TryGetValue(selectable, out IDictionary<string, Geometry> compoundGeometry))
            {
                compoundGeometry = new Dictionary<string, Geometry>();
            }

            // This method must return the IDictionary<string,Geometry> for BOTH layers of the selectable
            foreach (var ( geometryLayer, layer, layerName) in this.m_geometrySelector.GetEnabledLayers())
            {
                // Layers already in the cached entry are not rebuilt; each is built only once per
                // selectable and accuracy.
                if (compoundGeometry.ContainsKey(layerName))
                {
                    continue;
                }

                // Set by the visitor callback whenever any object of the selectable is found on
                // the layer.
                bool empty = true; //if no geometry is found, the path variable below will still point to an empty path
                PathGeometry path = new PathGeometry(this.direct2dFactory);
                using (GeometrySink sink = path.Open())
                {
                    this.m_geometrySelector.VisitObjectsInLayer((_, drawObject) =>
                        {
                            empty = false;
                            //this function which is visited by every feature in the layer gets this to deal with the merging of features together in a pathgeometry
                            switch (drawObject)
                            {
                                case Component component:
                                    using (Geometry geometry = this.m_renderer.GetComponentGeometry(component))
                                    {
                                        // Components and pins are flattened with the default
                                        // Direct2D tolerance, not flatTolerance.
                                        geometry.Simplify(GeometrySimplificationOption.Lines, sink);
                                    }

                                    break;
                                case ValueTuple<Component, Pin> compAndPin:
                                    (Component comp, Pin pin) = compAndPin;
                                    using (Geometry geometry = this.m_renderer.GetPinGeometry(comp, pin))
                                    {
                                        geometry.Simplify(GeometrySimplificationOption.Lines, sink);
                                    }

                                    break;
                                case Shape shape:
                                    shape.BoardGeometry.Simplify(GeometrySimplificationOption.Lines,
                                        flatTolerance, sink);
                                    break;
                                case Line line:
                                    // Lines are added as open figures, so only their centre line
                                    // takes part in the distance, not the stroke width.
                                    sink.BeginFigure(line.Start, FigureBegin.Filled);
                                    sink.AddLine(line.End);
                                    sink.EndFigure(FigureEnd.Open);
                                    break;
                            }
                        }, geometryLayer, layer,
                        new HashSet<ISelectable>() {selectable}, SelectionType.Any); // selectable is a ISelectable component or surface
                    
                    // The sink must be closed before the path can be used or disposed.
                    sink.Close();
                }

                // Layers with nothing are left out of the dictionary, which is why callers check
                // ContainsKey per layer.
                if (empty) path.Dispose();
                else compoundGeometry[layerName] = path;
            }
            // After dispose the caches are no longer cleared, so nothing more is stored in them.
            if (!this.isDisposed)
            {
                cache[selectable] = compoundGeometry;
            }
            return compoundGeometry;
        }

        private (float flatTolerance, IDictionary<ISelectable, IDictionary<string, Geometry>> cache)
            AdjustAccuracy()
        {
            // Each accuracy has its own cache, so fine and coarse geometries of the same item
            // never mix.
            switch (this.currentAccuracy)
            {
                case Accuracy.Accurate:
                    return (accurateFlatteningTolerance, this.accurateGeometryCache);
                case Accuracy.Default:
                default:
                    return (defaultFlatteningTolerance, this.defaultGeometryCache);
            }
        }

        /// <summary>
        /// Disposes every cached Direct2D path and empties both caches; the caches own these
        /// geometries.
        /// </summary>
        private void ClearGeometryCaches()
        {
            void ClearCompoundGeometryCache(IDictionary<ISelectable, IDictionary<string, Geometry>> cache)
            {
                foreach (var selectable in cache.Keys)
                {
                    foreach (var keyGeometryPair in cache[selectable])
                    {
                        keyGeometryPair.Value.Dispose();
                    }
                }
                cache.Clear();
            }
            
            ClearCompoundGeometryCache(this.accurateGeometryCache);
            ClearCompoundGeometryCache(this.defaultGeometryCache);
        }

        private ISelectable leftSelected, rightSelected, tempSelected;
        private bool isLeftFrozen, isRightFrozen;
        private MeasureDialog m_measureDialog;
        private Point mouseLastPanPosition;
        private SelectionType leftSelectionType;
        /// <summary>
        /// Flattening tolerance in board units used after a click; smaller values give more
        /// segments per curve.
        /// </summary>
        private const float accurateFlatteningTolerance = 0.002f; //most accurate geometry possible
        /// <summary>
        /// Coarser tolerance used while the mouse moves, trading accuracy for speed.
        /// </summary>
        private const float defaultFlatteningTolerance = 0.25f;
        private Accuracy currentAccuracy;

        private enum Accuracy
        {
            Accurate,
            Default,
        }

        private readonly LayoutViewerState m_layoutViewerState;
        private readonly IndexedGeometryCache indexingCache;
        private readonly ILayerSelector layerSelector;
        private readonly Factory direct2dFactory;
        private readonly IDictionary<ISelectable, IDictionary<string, Geometry>> defaultGeometryCache = new Dictionary<ISelectable, IDictionary<string, Geometry>>();
        private readonly IDictionary<ISelectable, IDictionary<string, Geometry>> accurateGeometryCache = new Dictionary<ISelectable, IDictionary<string, Geometry>>();
        private bool isDisposed;

        /// <summary>
        /// Items to highlight: both measure ends and the item under the mouse, which may repeat one
        /// of them.
        /// </summary>
        protected override IEnumerable<ISelectable> Transients
        {
            get
            {
                if (this.leftSelected != null)
                    yield return this.leftSelected;
                if (this.rightSelected != null)
                    yield return this.rightSelected;
                if (this.tempSelected != null)
                    yield return this.tempSelected;
            }
        }
    }
}
