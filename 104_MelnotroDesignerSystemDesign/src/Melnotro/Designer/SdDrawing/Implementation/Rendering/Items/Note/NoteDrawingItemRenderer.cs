/*
 * Lays out and paints a note: an optional title and a numbered list of elements, each with a
 * bordered bullet, stacked toward smaller Y from the note's StartPoint. The same private Render
 * pass serves both the screen and PDF output. Bounds, the four corner control points and the
 * control location are recomputed together in OnGeometryChanged. Note, document and project events
 * lead either to that recomputation or only to a repaint. During painting each element's row
 * rectangle is recorded, so hit testing with GetNoteElementAtPoint reflects the last paint.
 * Dragging the control points moves the note or changes its width.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Data.Document.Parameters;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Settings;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using System.Collections.Generic;
using Alignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Note
{

    using Math = System.Math;

    internal class NoteDrawingItemRenderer : 
        DrawingItemRendererBase, 
        Melnotro.Designer.SdDrawing.Interfaces.Rendering.INoteDocumentItemRenderer
    {
        /// <summary>
        /// Subscribes to the note and, when it has one, to its document. Dispose removes exactly
        /// these subscriptions.
        /// </summary>
        public NoteDrawingItemRenderer(NoteDocumentItem note, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            Note = note;
            Note.PropertyChanged += Note_PropertyChanged;

            // A note without a document gets no document subscriptions. Dispose makes the same
            // null check before unsubscribing.
            if (Note.Document != null)
            {
                Note.Document.ItemPropertyChanged += DocumentItemPropertyChanged;
                Note.Document.ItemRemoved += DocumentItemRemoved;
                Note.Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
                Note.Document.PropertyChanged += Document_PropertyChanged;
            }

            // Any project change notification triggers a full geometry recalculation and repaint.
            UI.OnProjectChangedNotificationReceived += UI_OnProjectChangedNotificationReceived;
        }

        /// <summary>
        /// Обработка изменений в проекте
        /// </summary>
        private void UI_OnProjectChangedNotificationReceived(object sender, DxpNotificationEventArgs e)
        {
            OnGeometryChanged(true);
        }

        /// <summary>
        /// Обработка изменений в параметрах документа
        /// </summary>
        private void Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the document's Parameters is handled. Element and title texts pass
            // through DocumentParameterService.ProcessParameters, so new parameter values can
            // change text heights.
            if (e.PropertyName == "Parameters")
                OnGeometryChanged(true);
        }

        /// <summary>
        /// Обработка изменений глобальных параметров документа
        /// </summary>
        private void Document_DocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FontStyle")
            {
                // A document font change can only alter this note's layout when the note borrows
                // the document font for its elements or its title.
                if (Note.UseDocumentFontForElements || Note.UseDocumentFontForTitle)
                {
                    OnGeometryChanged(true);
                }
            }
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first. The handlers are then removed, provided the note
            // and its document are still present.
            base.Dispose(disposing);

            if (disposing)
            {
                if (Note != null)
                {
                    Note.PropertyChanged -= Note_PropertyChanged;

                    if (Note.Document != null)
                    {
                        Note.Document.ItemPropertyChanged -= DocumentItemPropertyChanged;
                        Note.Document.ItemRemoved -= DocumentItemRemoved;
                        Note.Document.DocumentOptionsChanged -= Document_DocumentOptionsChanged;
                        Note.Document.PropertyChanged -= Document_PropertyChanged;
                    }
                }

                UI.OnProjectChangedNotificationReceived -= UI_OnProjectChangedNotificationReceived;
            }
        }

        public override DrawingDocumentItem DrawingItem { get { return Note; } }

        public NoteDocumentItem Note { get; private set; }

        /// <summary>
        /// Обработка события инициализации графической обертки
        /// </summary>
        public override void OnRendererInitialized()
        {
            OnGeometryChanged(true);
        }

        /// <summary>
        /// Обработка события изменения геометрии элемента
        /// </summary>
        public override void OnGeometryChanged(bool invalidate)
        {
            // Bounds are computed first because UpdateControlPoints reads BoundRect.
            // UpdateControlLocation then recalculates the bounds once more before taking their
            // top-left corner.
            CalculateBoundsImpl();
            UpdateControlPoints();
            UpdateControlLocation();

            if (invalidate)
                InvalidateVisual();
        }

        /// <summary>
        /// Services are resolved lazily on first access. A null result from TryResolve is not
        /// stored, so each later access tries to resolve again.
        /// </summary>
        public ITextCachingService TextCachingService
        {
            get { return textCachingService ?? (textCachingService = CompositionService.TryResolve<ITextCachingService>()); }
        }

        public IBorderDrawingService BorderDrawingService
        {
            get { return borderDrawingService ?? (borderDrawingService = CompositionService.TryResolve<IBorderDrawingService>()); }
        }

        public INoteNumberingService NoteNumberingService
        {
            get { return noteNumberingService ?? (noteNumberingService = CompositionService.TryResolve<INoteNumberingService>()); }
        }

        public IDocumentParameterService DocumentParameterService
        {
            get { return documentParameterService ?? (documentParameterService = CompositionService.TryResolve<IDocumentParameterService>()); }
        }

        /// <summary>
        /// Text starts HorizontalSpacing in from the note's left edge, at the StartPoint's Y.
        /// </summary>
        private Point GetElementsStartingPoint()
        {
            return new Point(Note.StartPoint.X + HorizontalSpacing, Note.StartPoint.Y);
        }

        /// <summary>
        /// Checks the row rectangles recorded by the last Render in dictionary order and returns
        /// the first row that contains the point. Before any render, or for a point outside every
        /// row, it returns null.
        /// </summary>
        public NoteElementItem GetNoteElementAtPoint(Point point)
        {
            foreach (var rect in elementRects.Keys)
            {
                if (rect.Contains(point))
                {
                    return elementRects[rect];
                }
            }

            return null;
        }

        private double GetBulletSize()
        {
            // The bullet is sized on the two-digit text "99" rather than on the actual number.
            // Renumbering therefore never changes the layout. Example: "99" measuring 14 wide and
            // 16 tall gives max(14, 16) + 6 = 22.
            var bulletText = TextCachingService.GetFormattedText("99", ElementFont, Note.ElementTextColor, Alignment.HorizontalAlignment.Left);
            return Math.Max(bulletText.Width, bulletText.Height) + 6;
        }

        private FontStyle ElementFont 
        { 
            get 
            { 
                // Uses the document's font when the note is set to follow it, otherwise the note's
                // own element font.
                return Note.UseDocumentFontForElements ? Note.Document.DocumentOptions.FontStyle : Note.ElementFont; 
            } 
        }

        /// <summary>
        /// Рчитает общую высоту текста всех элементов с учетом переносов строк
        /// </summary>
        private double MeasureElementsHeight()
        {
            // Adds up every row height, including each row's VerticalSpacing, then removes half of
            // one spacing. With no elements the result is -VerticalSpacing/2.
            var height = 0.0;
            foreach (var element in Note.Elements)
            {
                height += MeasureElementHeight(element);
            }
            
            height -= Note.VerticalSpacing / 2;

            return height;
        }

        /// <summary>
        /// Рчитает высоту текста элемента с учетом переноса строк
        /// </summary>
        private double MeasureElementHeight(NoteElementItem element) 
        {
            double tmpTextHeight;
            IFormattedText tmppElementText;
            string tmpText;
            return MeasureElementHeight(element, out tmpText, out tmpTextHeight, out tmppElementText);
        }

        private double MeasureElementHeight(NoteElementItem element, out string elementText, out double elementTextHeight, out IFormattedText elementFormattedText)
        {
            // GetBulletSize goes through the TextCachingService property and fills the
            // textCachingService field. The text measurement below reads that field directly, so
            // this call has to come first.
            var bulletSize = GetBulletSize();
            
            var maxTextWidth = GetMaxTextWidth();
            // Parameter references in the element text are resolved before measuring, so heights
            // match the text actually drawn.
            elementText = DocumentParameterService.ProcessParameters(element.Text, Note);

            // Замер высоты текста
            elementFormattedText = textCachingService.GetFormattedText(elementText, ElementFont, Note.ElementTextColor, Alignment.HorizontalAlignment.Left, maxTextWidth);
            // Row height is the larger of the wrapped text height and the bullet size, plus
            // VerticalSpacing. Example: text 16, bullet 22, spacing 4 gives 26.
            elementTextHeight = elementFormattedText.Height;

            // Итоговая высота
            return Math.Max(elementTextHeight, bulletSize) + Note.VerticalSpacing;
        }

        private double HorizontalSpacing 
        {
            get
            {
                var bulletSize = GetBulletSize();
                // The note's spacing is capped at a fifth of the width left after the bullet.
                // Example: width 100 and bullet 20 give a cap of 16. A configured spacing of 10
                // stays 10, while 25 becomes 16.
                var horizontalSpacing = (Note.Width - bulletSize) / 5;
                return Note.HorizontalSpacing > horizontalSpacing ? horizontalSpacing : Note.HorizontalSpacing;
            }
        }

        private void Render(DrawingContextWrapper context)
        {
            // Rows are placed from StartPoint.Y downward in value. Each iteration subtracts the
            // row height from yPosition.
            var elementsStartingPoint = GetElementsStartingPoint();

            var titleFont = Note.UseDocumentFontForTitle ? Note.Document.DocumentOptions.FontStyle : Note.TitleFont;
            var bulletSize = GetBulletSize();
            var maxTextWidth = GetMaxTextWidth();
            var yPosition = elementsStartingPoint.Y;

            // The hit-test map is rebuilt on every paint, so it always matches the most recent
            // layout.
            elementRects.Clear();

            // Заголовок
            var elementText = DocumentParameterService.ProcessParameters(Note.Title, Note);
            // The title is drawn at its own height plus half a spacing toward larger Y, above
            // StartPoint. CalculateBoundsImpl does not include it, so the bounds cover only the
            // element rows.
            if (Note.TitleVisible)
            {
                // The title may use the full width minus a spacing on each side, whereas element
                // text also loses the bullet and a third spacing.
                var maxWidth = Note.Width - HorizontalSpacing * 2;
                var formattedText = textCachingService.GetFormattedText(elementText, titleFont, Note.ElementTextColor, Alignment.HorizontalAlignment.Left, maxWidth);
                context.DrawText(elementText, elementsStartingPoint + new Vector(0.0, formattedText.Height + Note.VerticalSpacing / 2), titleFont, Note.TitleTextColor, Alignment.HorizontalAlignment.Left, Alignment.VerticalAlignment.Top, maxWidth);
            }

            // Отступ
            var topPosition = Note.StartPoint.X + HorizontalSpacing;
            // Нумерация и текст
            var textleftPosition = topPosition + bulletSize + HorizontalSpacing;
            // Нумерация
            var noteNumber = 1;
            // Numbering continues across notes: every note that precedes this one in numbered
            // order adds its element count. Example: earlier notes with 3 and 2 elements make this
            // note's first element number 6.
            foreach (var note in NoteNumberingService.GetNotesInNumberedOrder(Note.Document))
            {
                if (note == Note)
                    break;
                noteNumber += note.Elements.Count;
            }

            // Отрисовка
            foreach (var element in Note.Elements)
            {
                // Рисуем примитивы
                string elementText_;
                double elementTextHeight;
                IFormattedText formattedElementText;
                double height = MeasureElementHeight(element, out elementText_, out elementTextHeight, out formattedElementText);
                // The row rectangle extends half a spacing beyond the text and bullet on each
                // side, spanning Width - HorizontalSpacing. It covers the row from yPosition -
                // height up to yPosition.
                var rect = new Rect(new Point(Note.StartPoint.X + HorizontalSpacing / 2, yPosition - height), new Size(Note.Width - HorizontalSpacing, height));

                // Rectangles are stored in painting order and mapped to their element for
                // GetNoteElementAtPoint.
                elementRects.Add(rect, element);
                if (Note.Selected && element == Note.SelectedElement)
                {
                    // The highlight is painted before the row's text and bullet, so they appear on
                    // top of it.
                    DrawSelectedItem(context, element, rect);
                }

                // The text is offset by half the difference between row height and text height.
                // This centres short text vertically within the row.
                context.DrawText(elementText_, new Point(textleftPosition, yPosition - (height - elementTextHeight) / 2), ElementFont, Note.ElementTextColor, Alignment.HorizontalAlignment.Left, Alignment.VerticalAlignment.Top, maxTextWidth);

                // The bullet border is black, 0.2 mm wide converted to points, with a transparent
                // fill.
                var strokeWidth = MeasurementUnitsHelper.MmsToPoints(0.2);
                var pen = new LineStyle() 
                {
                    Color = Colors.Black,
                    Thickness = strokeWidth
                };
                var fill = new FillStyle() 
                {
                    Color = Colors.Transparent
                };

                // Рамка и нумерация
                var text = noteNumber.ToString();
                // Итоговая нумерация (1.)
                var numberFormattedText = textCachingService.GetFormattedText(text, ElementFont, Note.ElementTextColor, Alignment.HorizontalAlignment.Left);
                // Если подпункты
                if (element.BorderStyle == ReferenceBorderStyle.None)
                    text = text + '.';

                // topBlipPosition places the bullet border. bottomBlipPosition places the number
                // text. Both are derived from the row's current yPosition.
                double topBlipPosition;
                double bottomBlipPosition;

                // Линия выравнивания
                // В случае, если для нумерации нужно больше места, то начало меняется
                // Когда текст меньше, нумерация остается по середине
                if (elementTextHeight <= bulletSize)
                {
                    // When the text is no taller than the bullet, the bullet and the number are
                    // each centred in the row. Example: yPosition 100, height 26, bullet 22,
                    // number height 16 gives bullet 98 and number 95.
                    topBlipPosition = yPosition - (height - bulletSize) / 2;
                    bottomBlipPosition = yPosition - (height - numberFormattedText.Height) / 2;
                }
                else
                {
                    // When the text is taller, the bullet sits one spacing below the row top,
                    // level with the first text line. The number is centred inside the bullet.
                    topBlipPosition = yPosition - Note.VerticalSpacing;
                    bottomBlipPosition = yPosition - Note.VerticalSpacing - (bulletSize - numberFormattedText.Height) / 2;
                }

                // Если подпункт
                if (element.BorderStyle == ReferenceBorderStyle.None)
                    bottomBlipPosition = yPosition - (height - elementTextHeight) / 2;

                // The border is drawn as a square of side bulletSize at the bullet's left X.
                // BorderStyle None also passes through this call.
                BorderDrawingService.DrawBorder(context, element.BorderStyle, new Point(topPosition, topBlipPosition), bulletSize, pen, fill);
                // Для треугольника текст ниже
                var bottomTextDelta = 0.0;
                if (element.BorderStyle == ReferenceBorderStyle.Triangle)
                    bottomTextDelta = bulletSize / 6;

                // Horizontal centring uses the width measured before the trailing dot was
                // appended, so a dotted number is centred without its dot. A triangle border
                // shifts the number by a sixth of the bullet size.
                context.DrawText(text, new Point(topPosition + (bulletSize - numberFormattedText.Width) / 2, bottomBlipPosition - bottomTextDelta), ElementFont, Note.ElementTextColor, Alignment.HorizontalAlignment.Left, Alignment.VerticalAlignment.Top);

                // Moves to the next row and advances the running number, which therefore counts
                // every element, dotted ones included.
                yPosition -= height;
                noteNumber++;
            }
        }


        private void DrawSelectedItem(DrawingContextWrapper context, NoteElementItem selectedElement, Rect boundRect)
        {

            // The highlight is the row rectangle outlined at thickness 0.5 and filled with a
            // colour of alpha 100 out of 255, so the row stays visible underneath.
            context.DrawRectangle(boundRect, new LineStyle() { Color = Color.FromRgb(38, 160, 218), Thickness = 0.5 }, new FillStyle() { Color = Color.FromArgb(100, 184, 224, 227)});
        }

        /// <summary>
        /// Отрисовка на экране
        /// </summary>
        protected override void Render(DrawingContext drawingContext)
        {
            // The screen pass wraps the WPF DrawingContext and reuses the shared Render in page
            // coordinates.
            var renderingContext = new RenderingContext { ScreenDrawingContext = drawingContext };
            Render((DrawingContextWrapper)DrawingContextWrapper.CreateInPageCoords(renderingContext, PageRenderer, CompositionService));

            // After the content, the whole bounds area, converted to canvas coordinates, is
            // covered with the default transparent pen and brush. This includes the gaps between
            // text and bullets.
            var pen = RenderingDefaults.TransparentLinePen;
            var brush = RenderingDefaults.TransparentBrush;
            drawingContext.DrawRectangle(brush, pen, PageRenderer.RectOnPageToCanvas(BoundRect));
        }

        /// <summary>
        /// Отрисовка в PDF-файл
        /// </summary>
        public override void RenderToPdf(PdfSharp.Drawing.XGraphics context)
        {
            // The PDF pass uses the same shared Render, so screen and PDF layouts match.
            var renderingContext = new RenderingContext { PdfDrawingContext = context };
            Render((DrawingContextWrapper)DrawingContextWrapper.CreateInPageCoords(renderingContext, PageRenderer, CompositionService));
        }

        /// <summary>
        /// Применение новых координат контрольных точек
        /// </summary>
        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            // First() throws on an empty array before the count check is reached.
            var controlPoint = points.First();

            // Four points mean the whole note is being moved. The offset of the first point from
            // its stored control point is applied to StartPoint in both X and Y.
            if (points.Length == 4)
            {
                var oldPoint = controlPoints[controlPoint.Index];
                var delta = new Point(controlPoint.Location.X - oldPoint.Location.X, controlPoint.Location.Y - oldPoint.Location.Y);
                Note.StartPoint = new Point(Note.StartPoint.X + delta.X, Note.StartPoint.Y + delta.Y);
            }
            else if (points.Length == 1)
            {
                // A single point means a corner is being resized. Only X is used, so the note's
                // height still comes from its content.
                var tmpRightDelta = GetBulletSize();

                // Если выбрали левую верхнюю или левую нижнюю
                if (controlPoint.Index == 0 || controlPoint.Index == 3)
                {
                    var oldPoint = controlPoints[controlPoint.Index];
                    var delta = new Point(controlPoint.Location.X - oldPoint.Location.X, controlPoint.Location.Y - oldPoint.Location.Y);
                    // A left corner shifts StartPoint.X by the drag and shrinks the width by the
                    // same amount, so the right edge stays put unless the minimum applies.
                    Note.StartPoint = new Point(Note.StartPoint.X + delta.X, Note.StartPoint.Y);

                    var width = Note.Width - delta.X;
                    // The minimum width is 88.5 plus the bullet size. Example: bullet 22 gives a
                    // minimum of 110.5, so a computed width of 100 becomes 110.5.
                    if (width < 88.5 + tmpRightDelta)
                        width = 88.5 + tmpRightDelta;

                    Note.Width = width;
                }
                // Если выбрали правую верхнюю или правую нижнюю
                else if (controlPoint.Index == 1 || controlPoint.Index == 2)
                {
                    var oldPoint = controlPoints[controlPoint.Index];
                    // A right corner only changes the width. Example: width 150 dragged by -20
                    // becomes 130.
                    var delta = controlPoint.Location.X - oldPoint.Location.X;

                    var width = Note.Width + delta;
                    if (width < 88.5 + tmpRightDelta)
                        width = 88.5 + tmpRightDelta;

                    Note.Width = width;
                }
            }
            else
            {
                // Any count other than one or four is rejected with an exception.
                throw new Exception("Note renderer. Unpredictable behavior. Unexpected control points count: " + points.Length.ToString());
            }
        }

        private void UpdateControlLocation()
        {
            // The control location is the top-left of freshly computed bounds, which lies at the
            // smaller Y of the two edges.
            var boundingRect = CalculateBoundsImpl();
            ControlLocation = boundingRect.TopLeft;
        }

        private void RedrawElements()
        {
            // Перерисовка каждый раз всех элементов
            InvalidateVisual();
        }

        /// <summary>
        /// Selection-only changes affect neither size nor position, so they only repaint. Every
        /// other note property is treated as a geometry change.
        /// </summary>
        private void Note_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Если выделили элемент, то только перерисовка всего документа
            if (e.PropertyName == "SelectedElement" ||
                e.PropertyName == "Selected" ||
                e.PropertyName == "ElementPosition")
            {
                RedrawElements();
            }
            else
            {
                OnGeometryChanged(true);
            }
        }

        private void DocumentItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any note in the document is considered. Its element count or start point can shift
            // this note's running numbers. The bullet size does not depend on the number, so a
            // repaint is enough.
            if (sender is NoteDocumentItem)
            {
                if (e.PropertyName == "ElementCount" || e.PropertyName == "StartPoint")
                {
                    RedrawElements();
                }
            }
        }

        private void DocumentItemRemoved(object sender, DrawingDocumentItemEventArgs e)
        {
            // Removing a note can renumber the notes that follow it, so this one is repainted.
            if (sender is NoteDocumentItem)
            {
                RedrawElements();
            }
        }

        private void UpdateControlPoints()
        {
            // Corner indices are 0 top-left, 1 top-right, 2 bottom-right and 3 bottom-left.
            // ApplyControlPointLocations relies on 0 and 3 being the left pair and on 1 and 2
            // being the right pair.
            controlPoints = new[]
            {
                new ControlPointData 
                {
                    Index = 0,
                    Location = BoundRect.TopLeft,
                },
                new ControlPointData 
                {
                    Index = 1,
                    Location = BoundRect.TopRight,
                },
                new ControlPointData 
                {
                    Index = 2,
                    Location = BoundRect.BottomRight,
                },
                new ControlPointData 
                {
                    Index = 3,
                    Location = BoundRect.BottomLeft,
                }
            };

            // Listeners are notified after the array is replaced, so they read the new corners.
            OnControlPointsChanged();
        }

        public override ControlPointData[] ControlPoints
        {
            // Returns a copy, so callers cannot change the stored points. The array is only set by
            // UpdateControlPoints, which runs from OnGeometryChanged.
            get { return controlPoints.ToArray(); }
        }

        private Rect BoundRect
        {
            get
            {
                // Returns the cached bounds once they have been computed.
                return GetBounds();
            }
        }
        
        private double GetMaxTextWidth()
        {
            var bulletSize = GetBulletSize();

            // Учитываем, что отступ с обоих сторон
            var maxTextWidth = Note.Width - HorizontalSpacing * 3 - bulletSize;
            // If spacing and bullet take the whole width, the result is clamped to 0 rather than
            // going negative. Example: 100 - 3 × 10 - 20 = 50.
            if (maxTextWidth > 0)
                return maxTextWidth;

            return 0;
        }

        private Rect CalculateBoundsImpl()
        {
            // The flag is never cleared here, so GetBounds keeps returning this rectangle until
            // CalculateBoundsImpl runs again.
            boundRectValid = true;
            var noteHeight = MeasureElementsHeight();
            // Adding a full spacing to the sum, which had half a spacing removed, gives rows plus
            // half a spacing. Example: two rows of 26 with spacing 4 give 52 - 2 + 4 = 54.
            noteHeight += Note.VerticalSpacing;
            // The rectangle hangs from StartPoint toward smaller Y, spanning StartPoint.Y - height
            // to StartPoint.Y, with the note's width.
            boundRect = new Rect(Note.StartPoint - new Vector(0, noteHeight), new Size(Note.Width, noteHeight));

            return boundRect;
        }

        public override Rect GetBounds() 
        {
            if (boundRectValid)
                return boundRect;

            return CalculateBoundsImpl();
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get 
            {
                // A single closed outline traces the four corners and returns to top-left.
                return new[]
                {
                    new SelectionIndicatorPrimitive 
                    { 
                        Points = new[] 
                        {
                            BoundRect.TopLeft, 
                            BoundRect.TopRight, 
                            BoundRect.BottomRight, 
                            BoundRect.BottomLeft, 
                            BoundRect.TopLeft
                        } 
                    }
                };
            }
        }

        private ControlPointData[] controlPoints;
        private Rect boundRect;
        private bool boundRectValid = false;
        /// <summary>
        /// Filled by Render and read by GetNoteElementAtPoint, so hit testing reflects the last
        /// painted layout.
        /// </summary>
        private Dictionary<Rect, NoteElementItem> elementRects = new Dictionary<Rect, NoteElementItem>();
        private ITextCachingService textCachingService;
        private IBorderDrawingService borderDrawingService;
        private INoteNumberingService noteNumberingService;
        private Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters.IDocumentParameterService documentParameterService;

        private const double BulletSpacing = 3;
        private const double SelectionSpacing = 1.5;
    }
}
