/*
 * Draws a debug overlay that lists the page's items as an indented tree on a white panel. Each
 * item gets one text line with its parent id, id, type name and description, shown in red with its
 * collisions when the collision service reports any. A row counter, shared by reference through
 * the recursive walk, places each line below the previous one at any depth.
 */
using Melnotro.Designer.SdDrawing.Implementation.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Designer.SystemDesign.Implementation.Rendering
{
    internal class PageDebugInfoControl : FrameworkElement
    {
        private const double BaseThickness = 1.1;
        private const double DashLength = 4;
        
        [Import]
        private ICollisionService collisionService;

        public PageDebugInfoControl(DocumentPageControl pageControl)
        {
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
            try
            {
                DrawDebugInfo(drawingContext);
            }
            catch (Exception)
            {
            }
        }

        private void DrawDebugInfo(DrawingContext context)
        {
            // Two rows more than the item count are reserved at 20 units each in a panel 400 wide,
            // so 3 items give a 400 by 100 background.
            int rows = Page.Items.Count() + 2;
            var brush = new SolidColorBrush(Colors.White);
            DrawFilledRect(context, new Rect(new Point(0, 0), new Point(400, 20 * rows)), brush);

            int index = 0;
            DrawItemsByParent(context, ref index, null, 0, 0);
        }

        private void DrawFilledRect(DrawingContext context, Rect rect, Brush drawingBrush)
        {
            // Translating by the rectangle's bottom plus the top sheet margin and then flipping y
            // maps y to bottom + margin - y, so with bottom 100 and margin 10 the rectangle spans
            // 10 to 110.
            context.PushTransform(new TranslateTransform(0, rect.Bottom + Page.SheetProperties.Margin.Top));
            //invert y
            context.PushTransform(new ScaleTransform(1, -1));
            context.DrawRectangle(drawingBrush, null, rect);
            context.Pop();
            context.Pop();
        }

        private void DrawItem(DrawingContext context, DrawingDocumentItem item, int offsetX, int offsetY)
        {
            var brush = new SolidColorBrush(Colors.Blue);
            var typeface = new Typeface(new FontFamily("Arial"), new FontStyle(), new FontWeight(), new FontStretch());
            var typeName = item.GetType().Name;
            var name = item.ToString();
            // A ToString result equal to the full type name, which is what the default
            // Object.ToString returns, counts as no description.
            if (name == item.GetType().FullName)
                name = string.Empty;
            if (collisionService.HasCollisions(item, false))
            {
                brush = new SolidColorBrush(Colors.Red);
                name += " Collision " + string.Join(",", collisionService.GetCollisions(item).Select(c => string.Format("{0}x{1}", c.Item1, c.Item2)));
            }

            // A top-level item has no parent, so the null-conditional yields null, which formats
            // as empty, and the line starts with a hyphen.
            context.DrawText(new FormattedText(string.Format("{0}-{1} {2} {3}", item.Parent?.Id, item.Id, typeName, name), CultureInfo.InvariantCulture, FlowDirection.LeftToRight, typeface, 8, brush), new Point(20 + offsetX, 20 + offsetY));
        }

        private void DrawItemsByParent(DrawingContext context, ref int index, DrawingDocumentItem parent, int offsetX, int offsetY)
        {
            // Starting from parent null, the walk takes children in Id order and recurses into
            // each one right after drawing it, so descendants follow their parent and are indented
            // 50 units per level.
            foreach (var item in Page.Items.Where(item => item.Parent == parent).OrderBy(c => c.Id))
            {
                // The vertical position comes from the shared index at 12 units per line, so the
                // fourth line drawn sits at y 20 + 36.
                DrawItem(context, item, offsetX, index * 12);
                ++index;
                DrawItemsByParent(context, ref index, item, offsetX + 50, 0);
            }
        }

        private void UpdateControlSize()
        {
            Width = Page.SheetProperties.Size.Width;
            Height = Page.SheetProperties.Size.Height;
        }
    }
}
