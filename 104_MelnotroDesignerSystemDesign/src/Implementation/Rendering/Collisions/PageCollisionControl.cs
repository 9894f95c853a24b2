/*
 * Draws an overlay above a page control that ignores mouse input and marks collisions between page
 * items. For each item it asks the collision service for its collisions, maps the bounding box of
 * each intersection from page to canvas coordinates, and fills it with the invalid-position brush.
 */
using Melnotro.Designer.SdDrawing.Implementation.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.Designer.SystemDesign.Implementation.Rendering.Collisions
{
    internal class PageCollisionControl : FrameworkElement
    {
        /// <summary>
        /// Set by the composition container only when something composes this instance; the
        /// constructor does not do so.
        /// </summary>
        [Import]
        private ICollisionService collisionService;

        private readonly Brush invalidBrush = new SolidColorBrush(RenderingDefaults.DefaultInvalidPositionFillStyle.Color);
        private readonly Brush collisionBrush = new SolidColorBrush(RenderingDefaults.DefaultObjectSelectedFillColor);
        
        public PageCollisionControl(DocumentPageControl pageControl)
        {
            // The high z-index keeps the overlay above sibling elements of a panel, and turning
            // off hit testing lets mouse input pass through to the elements beneath.
            Panel.SetZIndex(this, 2000);
            PageControl = pageControl;
            IsHitTestVisible = false;
        }

        public DocumentPageControl PageControl { get; private set; }

        private DrawingDocumentPage Page
        {
            get { return PageControl.Page; }
        }
        
        protected override void OnRender(DrawingContext drawingContext)
        {
            // An exception thrown while drawing ends the pass without escaping OnRender.
            try
            {
                DrawCollisions(drawingContext);
            }
            catch (Exception)
            {
            }
        }

        private void DrawCollisions(DrawingContext context)
        {
            foreach(var item in Page.Items)
            {
                foreach (var collision in collisionService.GetCollisions(item))
                {
                    foreach (var intersection in collision.Intersections)
                    {
                        DrawFilledRect(context, intersection.BoundBox, invalidBrush);
                    }
                }
            }
        }

        private void DrawFilledRect(DrawingContext context, Rect rect, Brush drawingBrush)
        {
            var transformedRect = PageControl.RectOnPageToCanvas(rect);
            // Each side is raised to at least one canvas unit, so a box whose canvas size comes
            // out as 0 by 3 is drawn as 1 by 3 and stays visible.
            if (transformedRect.Width < 1)
                transformedRect.Width = 1;
            if (transformedRect.Height < 1)
                transformedRect.Height = 1;
            context.DrawRectangle(drawingBrush, null, transformedRect);
        }

        private void UpdateControlSize()
        {
            Width = Page.SheetProperties.Size.Width;
            Height = Page.SheetProperties.Size.Height;
        }
    }
}
