namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry
{
    using System.Windows;

    using Rt_SystemDesign;

    using Melnotro.Designer.SystemDesign.Commands;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
    using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
    using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;

    using Color = System.Windows.Media.Color;
    using FontStyle = Rt_SystemDesign.FontStyle;
    using FontStyleConverter = Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters.FontStyleConverter;

    /// <summary>
    /// Adapter for a note in document data.
    /// </summary>
    public class NoteDrawingObjectAdapter : DrawingItemObjectAdapter<NoteDocumentItem>, IDrawingObjectNote
    {
        /// <summary>
        /// Creates a new instance of the <see cref="NoteDrawingObjectAdapter"/> class.
        /// </summary>
        /// <param name="model">The model object of the document data layer this adapter is for.</param>
        /// <param name="document">The drawing document adapter.</param>
        public NoteDrawingObjectAdapter(NoteDocumentItem model, DrawingDocumentAdapter document)
            : base(model, document)
        {
        }

        /// <summary>
        /// Gets the primitive type of this item.
        /// </summary>
        /// <returns>The primitive type of this item.</returns>
        public override ObjectType GetPrimitiveType()
        {
            // The panel uses this type tag to decide which property set to show for the item, so
            // it must match the IDrawingObjectNote interface this class implements.
            return ObjectType.eIDrawingObjectNote;
        }

        /// <summary>
        /// Returns the title of the note.
        /// </summary>
        /// <returns>The title of the note.</returns>
        public string GetTitle()
        {
            return this.Model.Title;
        }

        /// <summary>
        /// Sets the title of the note.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetTitle(string value)
        {
            // Every edit goes through a property-change command rather than a direct assignment,
            // so the change is recorded like any other document edit.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Title, value);
        }

        /// <summary>
        /// returns whether the note title is visible.
        /// </summary>
        /// <returns>Boolean value.</returns>
        public bool GetTitleVisible()
        {
            return this.Model.TitleVisible;
        }

        /// <summary>
        /// Sets whether the note title is visible.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetTitleVisible(bool value)
        {
            this.ExecutePropertyChangeCommand(this.Model, m => m.TitleVisible, value);
        }

        /// <summary>
        /// Returns whether the title uses the document font
        /// </summary>
        /// <returns>Boolean value</returns>
        public bool GetTitleUseDocumentFont()
        {
            return this.Model.UseDocumentFontForTitle;
        }

        /// <summary>
        /// Sets whether the title uses the document font.
        /// </summary>
        /// <param name="value">Boolean value</param>
        public void SetTitleUseDocumentFont(bool value)
        {
            this.ExecutePropertyChangeCommand(this.Model, m => m.UseDocumentFontForTitle, value);
        }

        /// <summary>
        /// Gets the title font style.
        /// </summary>
        /// <returns>The title font style.</returns>
        public FontStyle GetTitleFontStyle()
        {
            // The panel sees the font and the text color as one FontStyle value, but the model
            // keeps them as two separate properties that are combined here.
            return FontStyleConverter.ConvertTo(this.Model.TitleFont, this.Model.TitleTextColor);
        }

        /// <summary>
        /// Sets the title font style.
        /// </summary>
        /// <param name="fontStyle">The title font style.</param>
        public void SetTitleFontStyle(FontStyle fontStyle)
        {
            // The incoming style is converted once, so that both the font and the color below come
            // from the same converted value.
            var interactiveFontStyle = FontStyleConverter.ConvertFrom(fontStyle);
            // The font and the color are stored as two separate property changes, with the font
            // applied first. Each command sees the model as the one before it left it.
            this.ExecutePropertyChangeCommand(this.Model, m => m.TitleFont, interactiveFontStyle);
            // The color is taken from the converted style, not from the incoming FontStyle, so it
            // matches what was stored as the title font.
            this.ExecutePropertyChangeCommand(this.Model, m => m.TitleTextColor, interactiveFontStyle.Color);
        }

        /// <summary>
        /// Returns whether the note elements use the document font.
        /// </summary>
        /// <returns>Boolean value.</returns>
        public bool GetElementeUseDocumentFont()
        {
            return this.Model.UseDocumentFontForElements;
        }

        /// <summary>
        /// Sets whether the note elements use the document font.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetElementUseDocumentFont(bool value)
        {
            this.ExecutePropertyChangeCommand(this.Model, m => m.UseDocumentFontForElements, value);
        }

        /// <summary>
        /// Gets the element title font style.
        /// </summary>
        /// <returns>The font style.</returns>
        public FontStyle GetElementTitleFontStyle()
        {
            // The element font and the element text color are merged into one FontStyle, in the
            // same way as the title style.
            return FontStyleConverter.ConvertTo(this.Model.ElementFont, this.Model.ElementTextColor);
        }

        /// <summary>
        /// Sets the font style.
        /// </summary>
        /// <param name="fontStyle">The font style.</param>
        public void SetElementFontStyle(FontStyle fontStyle)
        {
            // This follows the same two-step pattern as SetTitleFontStyle, using the element font
            // and element color properties instead.
            var interactiveFontStyle = FontStyleConverter.ConvertFrom(fontStyle);
            this.ExecutePropertyChangeCommand(this.Model, m => m.ElementFont, interactiveFontStyle);
            // The color is stored as its own command after the font, so it ends up as a separate
            // recorded change.
            this.ExecutePropertyChangeCommand(this.Model, m => m.ElementTextColor, interactiveFontStyle.Color);
        }

        /// <summary>
        /// Gets the element horizontal spacing.
        /// </summary>
        /// <returns>The horizontal element spacing.</returns>
        public double GetElementHorizontalSpacing()
        {
            return this.Model.HorizontalSpacing;
        }

        /// <summary>
        /// Sets the element horizontal spacing.
        /// </summary>
        /// <param name="value">The spacing value.</param>
        public void SetElementHorizontalSpacing(double value)
        {
            // The value is passed through unchanged; nothing here checks its range or sign.
            this.ExecutePropertyChangeCommand(this.Model, m => m.HorizontalSpacing, value);
        }

        /// <summary>
        /// Gets the element vertical spacing.
        /// </summary>
        /// <returns>The vertical element spacing.</returns>
        public double GetElementVerticalSpacing()
        {
            return this.Model.VerticalSpacing;
        }

        /// <summary>
        /// Sets the vertical element spacing.
        /// </summary>
        /// <param name="value">The spacing value.</param>
        public void SetElementVerticalSpacing(double value)
        {
            this.ExecutePropertyChangeCommand(this.Model, m => m.VerticalSpacing, value);
        }

        /// <summary>
        /// Gets the start point x value.
        /// </summary>
        /// <returns>The start point x value.</returns>
        public double GetStartPointX()
        {
            // The start point is a WPF Point struct, so reading X returns a copy of the
            // coordinate.
            return this.Model.StartPoint.X;
        }

        /// <summary>
        /// Sets the start point x value.
        /// </summary>
        /// <param name="value">The start point x value.</param>
        public void SetStartPointX(double value)
        {
            // Point is a struct, so X cannot be assigned through the model property. A new Point
            // is built that keeps the current Y, for example (5, 7) with value 9 becomes (9, 7).
            this.ExecutePropertyChangeCommand(this.Model, m => m.StartPoint, new Point(value, this.Model.StartPoint.Y));
        }

        /// <summary>
        /// Gets the start point y value.
        /// </summary>
        /// <returns>The start point y value.</returns>
        public double GetStartPointY()
        {
            return this.Model.StartPoint.Y;
        }

        /// <summary>
        /// Sets the start point y value.
        /// </summary>
        /// <param name="value">The start point y value.</param>
        public void SetStartPointY(double value)
        {
            // This keeps the current X and replaces only Y, for example (5, 7) with value 2
            // becomes (5, 2).
            this.ExecutePropertyChangeCommand(this.Model, m => m.StartPoint, new Point(this.Model.StartPoint.X, value));
        }

        /// <summary>
        /// Gets the width of the note.
        /// </summary>
        /// <returns>The note width.</returns>
        public double GetWidth()
        {
            return this.Model.Width;
        }

        /// <summary>
        /// Sets the width of the note.
        /// </summary>
        /// <param name="value">The note width.</param>
        public void SetWidth(double value)
        {
            // Unlike the other items, a note stores only a width here, and this adapter offers no
            // height setter.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Width, value);
        }

        /// <summary>
        /// Adds an element to the note.
        /// </summary>
        /// <param name="borderStyle">The border style of the element.</param>
        /// <param name="value">The value of the element.</param>
        public void AddElement(int borderStyle, string value)
        {
        }

        /// <summary>
        /// Removes an element from the note.
        /// </summary>
        /// <param name="element">The element.</param>
        public void RemoveElement(IDrawingObjectNoteElement element)
        {
        }

        /// <summary>
        /// Gets the elements of the note.
        /// </summary>
        /// <returns>An array of the note elements.</returns>
        public IDrawingObjectNoteElement[] GetElements()
        {
            return null;
        }

        /// <summary>
        /// Moves an element up the element list.
        /// </summary>
        /// <param name="element">The element.</param>
        public void MoveUpElement(IDrawingObjectNoteElement element)
        {
        }

        /// <summary>
        /// Moves an element down the element list.
        /// </summary>
        /// <param name="element">The element.</param>
        public void MoveDownElement(IDrawingObjectNoteElement element)
        {
        }
    }
}
