/*
 * Draws the page frame, which is a rectangle inset from the sheet edges by the page margins. It is
 * stroked in the document border colour at thickness 0.6 and has a transparent fill. One Render
 * method serves both outputs: OnRender wraps the WPF DrawingContext and RenderToPdf wraps a
 * PdfSharp XGraphics, each inside a RenderingContext passed to DrawingContextWrapper.Create.
 * Before each screen render the control resizes itself to the full sheet size, and any exception
 * during that render is swallowed.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Rendering
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
    using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
    using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
    using Melnotro.Infrastructure.Composition;


    using PdfSharp.Drawing;

    internal class PageFrameControl : FrameworkElement
    {
        private const double BaseThickness = 1.1;
        

        #region Service Accessors

        private IComponentCompositionService componentCompositionService;

        #endregion


        /// <summary>
        /// Stores the page control first, because the Page property reads through it. Imports are
        /// then satisfied through the given composition service. Hit testing is turned off so this
        /// overlay never becomes the target of mouse input.
        /// </summary>
        public PageFrameControl(IComponentCompositionService componentCompositionService, DocumentPageControl pageControl)
        {
            this.PageControl = pageControl;
            this.componentCompositionService = componentCompositionService;

            // This call uses the field assigned on the line above, so the two statements cannot
            // swap order.
            this.componentCompositionService.SatisfyImportsOnce(this);

            this.IsHitTestVisible = false;
        }

        #region Properties

        public DocumentPageControl PageControl { get; private set; }

        /// <summary>
        /// Read through PageControl on every access, so it always reflects the page currently held
        /// by that control.
        /// </summary>
        private Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page.DrawingDocumentPage Page
        {
            get
            {
                return this.PageControl.Page;
            }
        }

        #endregion
        

        /// <summary>
        /// Uses the whole sheet size, margins included, so the frame drawn inside the margins falls
        /// within the control's bounds.
        /// </summary>
        private void UpdateControlSize()
        {
            this.Width = this.Page.SheetProperties.Size.Width;
            this.Height = this.Page.SheetProperties.Size.Height;
        }

        #region Rendering


        /// <summary>
        /// The size is refreshed on every render pass so that sheet size changes are picked up. If
        /// anything throws, the catch discards it and the frame is simply not drawn for this pass.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                this.UpdateControlSize();

                this.Render(DrawingContextWrapper.Create(new RenderingContext { ScreenDrawingContext = drawingContext }, this.componentCompositionService));
            }
            catch (Exception)
            {
            }
        }

        private void Render(DrawingContextWrapper context)
        {
            // For example, an 800x600 sheet with 20 on every margin gives a rectangle at (20,20)
            // of size 760x560. If the margins add up to more than the size, the width or height
            // goes negative, which Rect rejects with an exception.
            context.DrawRectangle(
                new Rect
                    {
                        X = this.Page.SheetProperties.Margin.Left,
                        Y = this.Page.SheetProperties.Margin.Top,
                        Width = this.Page.SheetProperties.Size.Width - this.Page.SheetProperties.Margin.Left - this.Page.SheetProperties.Margin.Right,
                        Height = this.Page.SheetProperties.Size.Height - this.Page.SheetProperties.Margin.Top
                                 - this.Page.SheetProperties.Margin.Bottom
                    },
                new LineStyle
                    {
                        Color = this.Page.Document.DocumentOptions.BorderColor,
                        Thickness = 0.6
                    },
                RenderingDefaults.TransparentFill);
        }

        /// <summary>
        /// Unlike OnRender, this does not resize the control and has no catch, so exceptions reach
        /// the caller.
        /// </summary>
        public void RenderToPdf(XGraphics context)
        {
            this.Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, this.componentCompositionService));
        }
        #endregion
    }
}
