/*
 * Draws zone markings in the margins around the sheet when the sheet's ShowZones is set. The area
 * inside the margins is split into HorizontalZoneCount columns and VerticalZoneCount rows. Divider
 * ticks are drawn across the margin strips. Each column is labelled in the top and bottom margins
 * and each row in the left and right margins. ZoneLetterPosition decides which axis gets letters
 * and which gets numbers. ZoneOrigin decides whether labels count up from the top left or down
 * toward the bottom right. With IterateZonesAcrossSheets, counting continues from earlier pages.
 * Each label's font size is found by bisection between 0.5 and 14 so that it fits its cell. As
 * with the other rendering controls, one Render method serves both screen and PDF output.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Rendering
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Media;

    using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
    using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
    using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
    using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
    using Melnotro.Infrastructure.Composition;

    using PdfSharp.Drawing;
    using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

    

    internal class ZoneControl : FrameworkElement
    {
        [Import]
        private IGraphicResourcesService graphicResourcesService;

        [Import]
        private ITextCachingService textCachingService;

        /// <summary>
        /// Used to build the DrawingContextWrapper for both screen and PDF rendering.
        /// </summary>
        [Import]
        private IComponentCompositionService componentCompositionService;

            
        public ZoneControl(DocumentPageControl pageControl)
        {
            this.PageControl = pageControl;
        }
        
        public DocumentPageControl PageControl { get; set; }
        

        /// <summary>
        /// Exceptions during rendering, including those from GetNextSymbol for an unhandled origin,
        /// are caught and discarded here.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                this.Render(
                    DrawingContextWrapper.Create(new RenderingContext {ScreenDrawingContext = drawingContext }, this.componentCompositionService));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Calculates the first iteration index for letters (or numbers for horizontal).
        /// Used for multi-sheet documents when iteration across sheets option is enabled.
        /// Since we don't have support for page royaling, the listed pages are always in order so we don't need to check the page index
        /// for being valid nor within the page list.
        /// </summary>
        /// <param name="page">Page to calculate the index for</param>
        /// <param name="zoneOrigin">Zone origin option</param>
        /// <param name="zoneLetterPosition">Zone letter position option (direction of iteration)</param>
        /// <param name="iterateAcrossSheets">If the option for iterating across sheets is false then returns 0.</param>
        /// <returns>An integer index</returns>
        private int GetPageInitialNumericIndex(DrawingDocumentPage page, ZoneOrigin zoneOrigin, ZoneLetterPosition zoneLetterPosition, bool iterateAcrossSheets)
        {
            // When letters run along columns, numbers run along rows and get no offset. Otherwise
            // the offset is the sum of HorizontalZoneCount over earlier pages. For example, with
            // earlier pages of 4 and 6 columns, the third page starts at 10, so its first TopLeft
            // label is 11. A page not found in the list gets an IndexOf of -1, the loop does not
            // run, and the result is 0.
            if (!iterateAcrossSheets)
            {
                return 0;
            }

            if (zoneLetterPosition == ZoneLetterPosition.Columns)
            {
                return 0;
            }
            
            int pageCount = page.Document.Pages.Count;
            int pageIndex = page.Document.Pages.IndexOf(page);
            
            int totalNumericSymbols = 0;
            for (int i = 0; i < pageIndex; i++)
            {
                totalNumericSymbols += page.Document.Pages[i].SheetProperties.HorizontalZoneCount;
            }
            
            return totalNumericSymbols;
        }

        /// <summary>
        /// This mirrors the numeric version: letters get an offset only when they run along
        /// columns. The offset is the sum of HorizontalZoneCount over earlier pages. For example,
        /// after one page of 4 columns the next page starts at 4, so its first TopLeft label is E.
        /// </summary>
        private int GetPageInitialLetterIndex(DrawingDocumentPage page, ZoneOrigin zoneOrigin, ZoneLetterPosition zoneLetterPosition, bool iterateAcrossSheets)
        {
            if (!iterateAcrossSheets)
            {
                return 0;
            }

            if (zoneLetterPosition == ZoneLetterPosition.Rows)
            {
                return 0;
            }
            
            int pageCount = page.Document.Pages.Count;
            int pageIndex = page.Document.Pages.IndexOf(page);
            
            int totalNumericSymbols = 0;
            for (int i = 0; i < pageIndex; i++)
            {
                totalNumericSymbols += page.Document.Pages[i].SheetProperties.HorizontalZoneCount;
            }
            
            return totalNumericSymbols;
        }


        private void Render(DrawingContextWrapper context)
        {
            if (!this.PageControl.Page.SheetProperties.ShowZones)
            {
                return;
            }

            // These serve as the minimum and maximum font sizes passed to CenterFitTextToBounds.
            var zoneDimension = 0.5;
            var fontSize = 14;
            var totalRows = this.PageControl.Page.SheetProperties.VerticalZoneCount;
            var totalColumns = this.PageControl.Page.SheetProperties.HorizontalZoneCount;

            var zoneOrigin = this.PageControl.Page.Document.DocumentOptions.ZoneOrigin;
            var zoneLetterPosition = this.PageControl.Page.Document.DocumentOptions.ZoneLetterPosition;
            var iterateAcrossSheets = this.PageControl.Page.Document.DocumentOptions.IterateZonesAcrossSheets;

            var pen = this.graphicResourcesService.GetPen(RenderingDefaults.PageBorderLineStyle);
            // Uses the same colour and thickness as the page frame so the ticks match the frame.
            var pageBorderLineStyle = new LineStyle
                {
                    Color = this.PageControl.Page.Document.DocumentOptions.BorderColor,
                    Thickness = 0.6
                    
                };

            var sheetWidth = this.PageControl.Page.SheetProperties.Size.Width - this.PageControl.Page.SheetProperties.Margin.Left - this.PageControl.Page.SheetProperties.Margin.Right;
            var sheetHeight = this.PageControl.Page.SheetProperties.Size.Height - this.PageControl.Page.SheetProperties.Margin.Top - this.PageControl.Page.SheetProperties.Margin.Bottom;

            // For example, an 800-wide sheet with margins of 20 on each side leaves 760, and 4
            // columns give a zone width of 190. With a zone count of zero the matching loop below
            // runs no iterations, so that side gets no ticks or labels.
            var zoneWidth = sheetWidth / totalColumns;
            var zoneHeight = sheetHeight / totalRows;

            var letterIndex = this.GetPageInitialLetterIndex(this.PageControl.Page, zoneOrigin, zoneLetterPosition, iterateAcrossSheets);
            var numericIndex = this.GetPageInitialNumericIndex(this.PageControl.Page, zoneOrigin, zoneLetterPosition, iterateAcrossSheets);
            
            
            
            // GetNextSymbol decrements before use for BottomRight, so each counter starts one past
            // the last label. For example, with letters on 4 columns, 5 produces D, C, B, A from
            // left to right. With a page offset of 4 it starts at 9 and produces H, G, F, E.
            if (zoneOrigin == ZoneOrigin.BottomRight)
            {
                letterIndex += zoneLetterPosition == ZoneLetterPosition.Columns
                                   ? totalColumns + 1
                                   : totalRows + 1;
                numericIndex += zoneLetterPosition == ZoneLetterPosition.Columns
                                    ? totalRows + 1
                                    : totalColumns + 1;
            }

            // Each axis consumes exactly one of the two ref counters, so the column loop and the
            // row loop never advance the same counter.
            for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
            {
                // Only the boundaries between zones get ticks, so n zones get n-1 ticks. Each tick
                // runs from the sheet edge to the inner edge of the margin.
                if (columnIndex < totalColumns - 1)
                {
                    // this lines are drawn wholly on the border, no need to translate anything
                    var splitX = this.PageControl.Page.SheetProperties.Margin.Left + (columnIndex + 1) * zoneWidth;
                    context.DrawLine(
                        new Point(splitX, 0),
                        new Point(splitX, this.PageControl.Page.SheetProperties.Margin.Top),
                        pageBorderLineStyle);
                    context.DrawLine(
                        new Point(splitX, this.PageControl.Page.SheetProperties.Size.Height),
                        new Point(splitX, this.PageControl.Page.SheetProperties.Size.Height - this.PageControl.Page.SheetProperties.Margin.Bottom),
                        pageBorderLineStyle);
                }


                var text = this.GetNextSymbol(ref letterIndex, ref numericIndex, true, zoneOrigin, zoneLetterPosition);

                // draw zone columns inside the top and bottom margins, measured from the left
                Point textLocation;
                // The label cell spans one zone width and the full top margin height.
                var boundsToDrawIn = 
                    new Rect(
                        new Point(
                            this.PageControl.Page.SheetProperties.Margin.Left + columnIndex * zoneWidth,
                            0),
                        new Size(zoneWidth, this.PageControl.Page.SheetProperties.Margin.Top));
                double fittedFontSize;
                this.CenterFitTextToBounds(text, boundsToDrawIn, zoneDimension, fontSize, "Century Gothic", out textLocation, out fittedFontSize);

                var fontStyle = new FontStyle {FamilyName = "Century Gothic", Size = fittedFontSize};

                context.DrawText(text, textLocation, fontStyle, this.PageControl.Page.Document.DocumentOptions.BorderColor);


                // draw to the bottom section
                boundsToDrawIn =
                    new Rect(
                        new Point(
                            this.PageControl.Page.SheetProperties.Margin.Left + columnIndex * zoneWidth,
                            this.PageControl.Page.SheetProperties.Size.Height - this.PageControl.Page.SheetProperties.Margin.Bottom),
                        new Size(zoneWidth, this.PageControl.Page.SheetProperties.Margin.Bottom));
                // The bottom label is fitted again because the bottom margin height can differ
                // from the top one.
                this.CenterFitTextToBounds(text, boundsToDrawIn, zoneDimension, fontSize, "Century Gothic", out textLocation, out fittedFontSize);

                fontStyle = new FontStyle { FamilyName = "Century Gothic", Size = fittedFontSize};

                context.DrawText(text, textLocation, fontStyle, this.PageControl.Page.Document.DocumentOptions.BorderColor);
            }

            for (int rowIndex = 0; rowIndex < totalRows; rowIndex++)
            {
                if (rowIndex < totalRows - 1)
                {
                    var splitY = this.PageControl.Page.SheetProperties.Margin.Top + (rowIndex + 1) * zoneHeight;
                    context.DrawLine(
                        new Point(0, splitY),
                        new Point(this.PageControl.Page.SheetProperties.Margin.Left, splitY),
                        pageBorderLineStyle);
                    context.DrawLine(
                        new Point(this.PageControl.Page.SheetProperties.Size.Width, splitY),
                        new Point(this.PageControl.Page.SheetProperties.Size.Width - this.PageControl.Page.SheetProperties.Margin.Right, splitY),
                        pageBorderLineStyle);
                }


                var text = this.GetNextSymbol(ref letterIndex, ref numericIndex, false, zoneOrigin, zoneLetterPosition);

                // draw zone rows inside the left and right margins, measured from the top
                Point textLocation;
                // The label cell spans the full left margin width and one zone height.
                var boundsToDrawIn =
                    new Rect(
                        new Point(
                            0,
                            this.PageControl.Page.SheetProperties.Margin.Top + rowIndex * zoneHeight),
                        new Size(this.PageControl.Page.SheetProperties.Margin.Left, zoneHeight));
                double fittedFontSize;
                this.CenterFitTextToBounds(text, boundsToDrawIn, zoneDimension, fontSize, "Century Gothic", out textLocation, out fittedFontSize);

                var fontStyle = new FontStyle { FamilyName = "Century Gothic", Size = fittedFontSize };

                context.DrawText(text, textLocation, fontStyle, this.PageControl.Page.Document.DocumentOptions.BorderColor);

                // draw to right
                boundsToDrawIn =
                    new Rect(
                        new Point(
                            this.PageControl.Page.SheetProperties.Size.Width - this.PageControl.Page.SheetProperties.Margin.Right,
                            this.PageControl.Page.SheetProperties.Margin.Top + rowIndex * zoneHeight),
                        new Size(this.PageControl.Page.SheetProperties.Margin.Right, zoneHeight));
                // The right label is fitted again because the right margin width can differ from
                // the left one.
                this.CenterFitTextToBounds(text, boundsToDrawIn, zoneDimension, fontSize, "Century Gothic", out textLocation, out fittedFontSize);

                fontStyle = new FontStyle { FamilyName = "Century Gothic", Size = fittedFontSize };

                context.DrawText(text, textLocation, fontStyle, this.PageControl.Page.Document.DocumentOptions.BorderColor);
            }
        }

        /// <summary>
        /// Unlike OnRender, this has no catch, so exceptions reach the caller.
        /// </summary>
        public void RenderToPdf(XGraphics context)
        {
            this.Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, this.componentCompositionService));
        }

        /// <summary>
        /// Converts an index using letters A to Z with no zero digit. For example, 1 gives A, 26
        /// gives Z, 27 gives AA and 28 gives AB. Tracing 28: 27 % 26 gives B and 27 / 26 leaves 1,
        /// then 0 gives A. Zero or a negative index gives an empty string.
        /// </summary>
        private string CharFromIndex(int index)
        {
            int i = index;
            string idxString = string.Empty;
            while ((i = i - 1) >= 0)
            {
                idxString = ((char)(65 + i % 26)) + idxString;
                i /= 26;
            }

            return idxString;
        }

        /// <summary>
        /// Letters are used when the column flag matches the letter position, so each axis uses one
        /// counter. TopLeft increments before returning the label and BottomRight decrements before
        /// returning it. Any other origin throws.
        /// </summary>
        private string GetNextSymbol(
            ref int currentSymbolChar,
            ref int currentSymbolNum,
            bool isColumn,
            ZoneOrigin zoneOrigin,
            ZoneLetterPosition zoneLetterPosition)
        {
            bool isIteratingLetters = (isColumn && zoneLetterPosition == ZoneLetterPosition.Columns) || (!isColumn && zoneLetterPosition != ZoneLetterPosition.Columns);

            switch (zoneOrigin)
            {
                case ZoneOrigin.TopLeft:
                    if (isIteratingLetters)
                    {
                        currentSymbolChar++;
                        return this.CharFromIndex(currentSymbolChar);
                    }

                    currentSymbolNum++;
                    return currentSymbolNum.ToString();
                case ZoneOrigin.BottomRight:
                    if (isIteratingLetters)
                    {
                        currentSymbolChar--;
                        return this.CharFromIndex(currentSymbolChar);
                    }

                    currentSymbolNum--;
                    return currentSymbolNum.ToString();
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// If the text does not fit even at the minimum size, it is returned centred at that size
        /// and may spill outside the bounds. Otherwise a bisection runs: lowerLimit starts at the
        /// maximum and tracks the smallest size found too big, while upperLimit starts at the
        /// minimum and tracks the largest size found to fit. With sizes 0.5 and 14 the first
        /// attempt is 6.75, and Math.Log(2, 14) rounds to 0, so six attempts run. The returned y is
        /// the bottom edge of the centred text box, not its top. For example, bounds at (20,0) of
        /// size 190x20 and text of 30x10 give (100,15).
        /// </summary>
        private void CenterFitTextToBounds(
            string text,
            Rect bounds,
            double minFontSize,
            double maxFontSize,
            string fontFamily,
            out Point location,
            out double fontSize)
        {
            fontSize = minFontSize;
            var fontStyle = new FontStyle { FamilyName = fontFamily};
            fontStyle.Size = minFontSize;
            Size measuredTextSize = (Size)this.GetTextSize(text, fontStyle);

            if (measuredTextSize.Width > bounds.Width || measuredTextSize.Height > bounds.Height)
            {
                // leaving it at minimum size does not help, return that
                location =
                    new Point(
                        (bounds.Width - measuredTextSize.Width) / 2,
                        (bounds.Height - measuredTextSize.Height) / 2 + measuredTextSize.Height) + (Vector)bounds.TopLeft;
                return;
            }

            var attemptSizePt = (maxFontSize - minFontSize) / 2;
            var lowerLimit = maxFontSize;
            var upperLimit = minFontSize;

            var totalAttempts = Math.Max(
                6,
                (int)Math.Round(Math.Log(2, maxFontSize), 0) + 1);

            for (int i = 1; i <= totalAttempts; i++)
            {
                fontStyle.Size = attemptSizePt;
                measuredTextSize = (Size)this.GetTextSize(text, fontStyle);

                if (measuredTextSize.Width > bounds.Width || measuredTextSize.Height > bounds.Height)
                {
                    lowerLimit = attemptSizePt;
                    attemptSizePt = (attemptSizePt + upperLimit) / 2;
                }
                else
                {
                    upperLimit = attemptSizePt;
                    attemptSizePt = (attemptSizePt + lowerLimit) / 2;
                }
            }

            fontSize = upperLimit;
            fontStyle.Size = upperLimit;
            measuredTextSize = (Size)this.GetTextSize(text, fontStyle);
            location =
                new Point(
                    (bounds.Width - measuredTextSize.Width) / 2,
                    (bounds.Height - measuredTextSize.Height) / 2 + measuredTextSize.Height) + (Vector)bounds.TopLeft;
        }

        /// <summary>
        /// Measures through the text caching service using the border colour, which Render also
        /// uses to draw these labels.
        /// </summary>
        private Vector GetTextSize(string text, FontStyle fontStyle)
        {
            IFormattedText ft = this.textCachingService.GetFormattedText(
                text,
                fontStyle,
                this.PageControl.Page.Document.DocumentOptions.BorderColor);
            return new Vector(ft.Width, ft.Height);
        }
    }
}
