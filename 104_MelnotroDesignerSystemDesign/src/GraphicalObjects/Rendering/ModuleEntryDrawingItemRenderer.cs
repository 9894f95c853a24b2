/*
 * Draws a module entry, on screen or into a PDF, as a connector glyph turned to face the side of
 * the module it is docked to, with an optional open-end marker beyond its outer edge. The
 * constructor subscribes to the item's property changes and to document option changes, and
 * Dispose removes both handlers. A change either just repaints or rebuilds the single control
 * point and the control location before repainting. The selection outline is the item's bounds,
 * grown to cover the open-end marker whenever that marker may be drawn. Screen and PDF output each
 * wrap their target in a DrawingContextWrapper and share one private Render.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SdDrawing.Interfaces.SubServices;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Commands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Undo;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Documents;
using Melnotro.Designer.SystemDesign.Interfaces.SubServices;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.SubServices.Solids;
using Melnotro.Designer.SystemDesign.UI.Dialogs.ModuleEntryWizard;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.Validation.Validations.Document;
using PdfSharp.Drawing;
using DrawingContext = System.Windows.Media.DrawingContext;
using UiExtensions = Melnotro.Designer.SystemDesign.UI.Extensions.UiExtensions;

#endregion

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    internal sealed class ModuleEntryDrawingItemRenderer : DrawingItemRendererBase
    {
        #region Private fields

        #region ControlPoint fields

        /// <summary>
        /// Cached control points, built by UpdateControlPoints: a single point at the item's dock
        /// parent point.
        /// </summary>
        private ControlPointData[] controlPoints;

        #endregion

        #endregion
        
        #region Construction

        public ModuleEntryDrawingItemRenderer(ModuleEntryDocumentItem sheetSymbol, IDrawingPageRenderer pageRenderer) 
            : base(pageRenderer)
        {
            Contract.Requires<NullReferenceException>(sheetSymbol != null);

            SheetSymbol = sheetSymbol;

            // Observable property names are filled before the first geometry pass, and the
            // handlers are attached only after it, so construction itself raises no handler calls.
            FillObservableProperties(SheetSymbol);
            OnGeometryChanged(true);

            SheetSymbol.PropertyChanged += OnPropertyChanged;
            SheetSymbol.Document.DocumentOptionsChanged += OnDocumentOptionsChanged;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Handlers are detached only on an explicit dispose, because they hold the item and
            // its document.
            if (disposing)
            {
                SheetSymbol.PropertyChanged -= OnPropertyChanged;
                SheetSymbol.Document.DocumentOptionsChanged -= OnDocumentOptionsChanged;
            }
        }
        #endregion

        #region Properties

        public ModuleEntryDocumentItem SheetSymbol { get; }

        public override ControlPointData[] ControlPoints
        {
            get
            {
                // Rebuilt lazily if the cache is null or empty, though the constructor has
                // normally filled it already.
                if (controlPoints.IsNullOrEmpty())
                {
                    UpdateControlPoints();
                }

                return controlPoints;
            }
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                var bounds = SheetSymbol.GetBounds();
                // Called without a context, so the PDF condition always passes and the outline
                // depends on the item's state alone.
                if (CanRenderOpenEnd())
                {
                    double width;
                    double height;

                    var offset = RenderingDefaults.ModuleEntry.OpenEnd;

                    // Top and Bottom docking stack the marker vertically, so the height grows by
                    // margin plus marker height; other sides grow the width. For example, a 20x10
                    // entry docked Right with margin 2 and a 4x4 marker gives a 26x10 outline.
                    if (SheetSymbol.DockedToModuleSide == Dock.Bottom ||
                        SheetSymbol.DockedToModuleSide == Dock.Top)
                    {
                        width = SheetSymbol.Size.Width;
                        height = SheetSymbol.Size.Height + offset.Marging + offset.Size.Height;
                    }
                    else
                    {
                        width = SheetSymbol.Size.Width + offset.Marging + offset.Size.Width;
                        height = SheetSymbol.Size.Height;
                    }

                    // For Top and Left the marker lies before the entry on that axis, so the
                    // origin moves back by the same margin plus marker size; for Bottom and Right
                    // the growth extends from the unchanged top-left.
                    var location = bounds.TopLeft;
                    
                    if (SheetSymbol.DockedToModuleSide == Dock.Top)
                    {
                        location.Offset(0, -offset.Marging - offset.Size.Height);
                    }

                    if (SheetSymbol.DockedToModuleSide == Dock.Left)
                    {
                        location.Offset(-offset.Marging - offset.Size.Width, 0);
                    }

                    bounds = new Rect(location, new Size(width, height));
                }

                // The first corner is repeated at the end so the outline is a closed polyline.
                var points = new []
                {
                    bounds.TopLeft,
                    bounds.TopRight,
                    bounds.BottomRight,
                    bounds.BottomLeft,
                    bounds.TopLeft
                };
                var primitive = new SelectionIndicatorPrimitive()
                {
                    Points = points
                };

                return new[] {primitive};
            }
        }

        public override bool IsDependentFromItem(int itemId)
        {
            // The entry depends only on its parent; with no parent the null id never equals
            // itemId, so this returns false.
            return SheetSymbol.Parent?.Id == itemId;
        }

        public override DrawingDocumentItem DrawingItem
        {
            get { return SheetSymbol; }
        }

        #endregion

        /// <summary>
        /// The open end is drawn only for an entry that is not a system entry, has no errors and is
        /// not closed, and only when not rendering to PDF. With a null context the PDF check counts
        /// as passed.
        /// </summary>
        private bool CanRenderOpenEnd(DrawingContextWrapper context = null)
        {
            return !SheetSymbol.IsSystem && !SheetSymbol.HasErrors && context?.RenderingContext.PdfDrawingContext == null && !SheetSymbol.IsEntryClose;
        }

        #region Private methods

        /// <summary>
        /// A single control point with index 0 is placed at DockParentPoint, and the base is then
        /// notified.
        /// </summary>
        private void UpdateControlPoints()
        {
            var point = new ControlPointData()
            {
                Index = 0,
                Location = SheetSymbol.DockParentPoint
            };

            controlPoints = new [] {point};

            OnControlPointsChanged();
        }

        private void UpdateControlLocation()
        {
            ControlLocation = SheetSymbol.Location;
        }

        /// <summary>
        /// The glyph is laid out horizontally, which is how a Right-docked entry appears, so Right
        /// and any other side gets no transform. Left is turned half a turn about the centre. For
        /// Top and Bottom the quarter turn swaps width and height, so a translation by half their
        /// difference is also pushed, with opposite signs for the two sides. For example, a 20x10
        /// rect gives diff 5.
        /// </summary>
        private Transform[] GetGeometryTransforms(Rect geometryRect)
        {
            var transforms = new List<Transform>();

            var center = geometryRect.Location + 0.5 * (Vector)geometryRect.Size;
            
            var diff = (geometryRect.Width - geometryRect.Height) / 2;
            switch (SheetSymbol.DockedToModuleSide)
            {
                case Dock.Left:
                    transforms.Add(new RotateTransform(-RotationHelper.GetViewRotationValue(OrthogonalRotation.Ccw180), center.X, center.Y));
                    break;
                case Dock.Top:
                    transforms.Add(new RotateTransform(-RotationHelper.GetViewRotationValue(OrthogonalRotation.Ccw270), center.X, center.Y));
                    transforms.Add(new TranslateTransform(-diff, diff));
                    break;
                case Dock.Bottom:
                    transforms.Add(new RotateTransform(-RotationHelper.GetViewRotationValue(OrthogonalRotation.Ccw90), center.X, center.Y));
                    transforms.Add(new TranslateTransform(diff, -diff));
                    break;
            }

            return transforms.ToArray();
        }

        #endregion

        /// <summary>
        /// Only line style settings matter, and only to an item whose line style refers to a dash
        /// or thickness preset, since those presets come from the document.
        /// </summary>
        private void OnDocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "LineStyleSettings")
                return;

            if (SheetSymbol.LineStyle.DashPatternPresetId.HasValue || SheetSymbol.LineStyle.ThicknessPresetId.HasValue)
                OnGeometryChanged(true);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Names in ObservableProperties need only a repaint. Any other property rebuilds the
            // control points and control location first.
            if (ObservableProperties?.Contains(e.PropertyName) == true)
                InvalidateVisual();
            else
                OnGeometryChanged(true);
        }

        #region Override methods

        public override void ApplyControlPointLocations(ControlPointData[] locations)
        {
            // The given locations are ignored; the entry is not reshaped by dragging, and only its
            // children are invalidated.
            SheetSymbol.InvalidateChildren();
        }

        public override Rect GetBounds()
        {
            return SheetSymbol.GetBounds();
        }

        /// <summary>
        /// Control points are rebuilt before the control location, and a repaint follows only if
        /// invalidate is set.
        /// </summary>
        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlPoints();
            UpdateControlLocation();

            if (invalidate)
                InvalidateVisual();
        }

        public override void RenderToPdf(XGraphics context)
        {
            // Only PdfDrawingContext is set, which makes CanRenderOpenEnd false, so PDF output
            // never shows the open-end marker.
            Render(DrawingContextWrapper.Create(new RenderingContext() {PdfDrawingContext = context}, CompositionService));
        }

        protected override DrawingItemSnapTargets GetPossibleSnapTargets()
        {
            // One point snap at the entry pin point.
            var snap = new DrawingSnapPrimitive()
            {
                Id = "Center",
                SnapType = DrawingSnapType.Point,
                Points = new[] { SheetSymbol.EntryPinPoint }
            };
            return new DrawingItemSnapTargets(new[] { snap });
        }

        protected override void Render(DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext() { ScreenDrawingContext = drawingContext }, this.CompositionService));
        }

        #endregion

        private void Render(DrawingContextWrapper context)
        {
            // The rect always uses the default horizontal size at the item's location, not
            // SheetSymbol.Size. It is then mapped to canvas coordinates.
            var entrySize = RenderingDefaults.ModuleEntry.HorizontalSize;
            var docRect = new Rect(SheetSymbol.Location, entrySize);
            var rect = this.PageRenderer.RectOnPageToCanvas(docRect);

            // The marker goes to the right of the rect, past the margin, and is vertically
            // centred. With rect height 10 and marker height 4 it sits 3 below the top. The pushed
            // transforms later carry it to the docked side.
            var openEndPoint = new Point(rect.TopLeft.X + rect.Width + RenderingDefaults.ModuleEntry.OpenEnd.Marging,
                rect.TopLeft.Y + (rect.Height - RenderingDefaults.ModuleEntry.OpenEnd.Size.Height)/2);

            var transforms = GetGeometryTransforms(rect);

            // Each pushed transform is popped by the loop at the end. The counts must match, or
            // later drawing would stay transformed.
            foreach (var t in transforms)
            {
                context.PushTransform(t);
            }

            // Output entries use the Male glyph, and every other entry type uses Female.
            var glyph = Glyphs.ModuleEntry.GetGlyph(SheetSymbol.EntryType == Rt_SystemDesign.EntryType.Output ? ModuleEntryGlyph.Male : ModuleEntryGlyph.Female);
            // The styles are cloned first, so the selection colour below is written to the clones
            // and not to the item's or the defaults' style objects.
            var lineStyle = (SheetSymbol.HasErrors ? RenderingDefaults.ModuleEntry.InactiveStyle : SheetSymbol.LineStyle).Clone();
            var fillStyle = (SheetSymbol.HasErrors ? RenderingDefaults.ModuleEntry.InactiveFillStyle : SheetSymbol.FillStyle).Clone();
            // An entry with errors keeps its inactive styles even when selected.
            if (SheetSymbol.IsSelected && !SheetSymbol.HasErrors)
            {
                lineStyle.Color = RenderingDefaults.DefaultObjectSelectedFillColor;
                fillStyle.Color = RenderingDefaults.DefaultObjectSelectedFillColor;
            }
            context.DrawGlyph(rect, glyph, lineStyle, fillStyle);

            if (CanRenderOpenEnd(context))
            {
                var openEndGlyph = Glyphs.ModuleEntry.GetGlyph(ModuleEntryGlyph.OpenEnd);
                // While the entry is both accepted and entered, the larger accepting glyph is
                // drawn, shifted up and left by half the width difference to stay centred. For
                // example, an accepting width of 8 against a usual width of 4 gives a shift of
                // (-2,-2).
                if (SheetSymbol.IsVisualAccepted && SheetSymbol.IsVisualEntered)
                {
                    var accept = RenderingDefaults.ModuleEntry.OpenEnd.AcceptingSize;
                    var usial = RenderingDefaults.ModuleEntry.OpenEnd.Size;

                    var diff = (accept.Width - usial.Width)/2;

                    openEndPoint.Offset(-diff, -diff);
                    context.DrawGlyph(new Rect(openEndPoint, RenderingDefaults.ModuleEntry.OpenEnd.AcceptingSize), openEndGlyph, RenderingDefaults.ModuleEntry.OpenEnd.AcceptingLineStyle, RenderingDefaults.ModuleEntry.OpenEnd.AcceptingFillStyle);
                }
                else
                {
                    context.DrawGlyph(new Rect(openEndPoint, RenderingDefaults.ModuleEntry.OpenEnd.Size), openEndGlyph, RenderingDefaults.ModuleEntry.OpenEnd.LineStyle, RenderingDefaults.ModuleEntry.OpenEnd.FillStyle);
                }
            }

            // A rectangle in the selection-span styles is drawn over the entry rect on every
            // render.
            context.DrawRectangle(rect, RenderingDefaults.SelectionSpanLineStyle, RenderingDefaults.SelectionSpanFillStyle);

            for (var i = 0; i < transforms.Length; i++)
            {
                context.PopTransform();
            }
        }
    }
}
