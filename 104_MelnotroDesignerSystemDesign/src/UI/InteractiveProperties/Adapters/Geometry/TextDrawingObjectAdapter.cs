namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry
{
    using System.Windows;

    using Rt_SystemDesign;

    using Melnotro.Designer.SystemDesign.CompositionServices;
    using Melnotro.Designer.SystemDesign.Commands;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
    using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;

    using FontStyle = Rt_SystemDesign.FontStyle;
    using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
    using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;
    using FontStyleConverter = Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters.FontStyleConverter;

    /// <summary>
    /// Adapter for a Text Drawing Item.
    /// </summary>
    public class TextDrawingObjectAdapter : DrawingItemObjectAdapter<TextDocumentItem>, IDrawingObjectText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextDrawingObjectAdapter"/> class.
        /// </summary>
        /// <param name="model">The text document item.</param>
        /// <param name="document">The drawing document.</param>
        public TextDrawingObjectAdapter(TextDocumentItem model, DrawingDocumentAdapter document)
            : base(model, document)
        {
        }

        /// <summary>
        /// Gets the primitive type for this object.
        /// </summary>
        /// <returns>The primitive type.</returns>
        public override ObjectType GetPrimitiveType()
        {
            // The type tag must match the IDrawingObjectText interface this class implements.
            return ObjectType.eIDrawingObjectText;
        }

        /// <summary>
        /// Gets the start point X value.
        /// </summary>
        /// <returns>The start point x value.</returns>
        public double GetStartPointX()
        {
            return this.Model.Rect.X;
        }

        /// <summary>
        /// Sets the start point x value.
        /// </summary>
        /// <param name="value">The start point x value.</param>
        public void SetStartPointX(double value)
        {
            // Rect is a struct, so a new Rect is built from the current Y, Width and Height and
            // then recorded as one change.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rect, new Rect(value, this.Model.Rect.Y, this.Model.Rect.Width, this.Model.Rect.Height));
        }

        /// <summary>
        /// Gets the start point y value.
        /// </summary>
        /// <returns>The start point y value.</returns>
        public double GetStartPointY()
        {
            return this.Model.Rect.Y;
        }

        /// <summary>
        /// Sets the start point y value.
        /// </summary>
        /// <param name="value">The start point y value.</param>
        public void SetStartPointY(double value)
        {
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rect, new Rect(this.Model.Rect.X, value, this.Model.Rect.Width, this.Model.Rect.Height));
        }

        /// <summary>
        /// Gets the width value.
        /// </summary>
        /// <returns>The width value.</returns>
        public double GetWidth()
        {
            return this.Model.Rect.Width;
        }

        /// <summary>
        /// Sets the width value.
        /// </summary>
        /// <param name="value">The width value.</param>
        public void SetWidth(double value)
        {
            // A negative width makes the WPF Rect constructor throw an ArgumentException before
            // any command runs.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rect, new Rect(this.Model.Rect.X, this.Model.Rect.Y, value, this.Model.Rect.Height));
        }

        /// <summary>
        /// Gets the height value.
        /// </summary>
        /// <returns>The height value.</returns>
        public double GetHeight()
        {
            return this.Model.Rect.Height;
        }

        /// <summary>
        /// Sets the height value.
        /// </summary>
        /// <param name="value">The height value.</param>
        public void SetHeight(double value)
        {
            // A negative height throws in the same way.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rect, new Rect(this.Model.Rect.X, this.Model.Rect.Y, this.Model.Rect.Width, value));
        }

        /// <summary>
        /// Gets the rotation value.
        /// </summary>
        /// <returns>The rotation value.</returns>
        public int GetRotation()
        {
            return (int)this.Model.Rotation;
        }

        /// <summary>
        /// Sets the rotation value.
        /// </summary>
        /// <param name="value">The rotation value.</param>
        public void SetRotation(int value)
        {
            // An int cast to an enum is not checked, so any integer passes through into Rotation
            // unchanged.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rotation, (OrthogonalRotation)value);
        }

        /// <summary>
        /// Gets whether the text item uses the document font.
        /// </summary>
        /// <returns>A boolean value.</returns>
        public bool GetUseDocumentFont()
        {
            return this.Model.UseDocumentFont;
        }

        /// <summary>
        /// Sets whether the text item uses the document font.
        /// </summary>
        /// <param name="value">A boolean value.</param>
        public void SetUseDocumentFont(bool value)
        {
            this.ExecutePropertyChangeCommand(this.Model, m => m.UseDocumentFont, value);
        }

        /// <summary>
        /// Gets the text font style.
        /// </summary>
        /// <returns>The font style.</returns>
        public FontStyle GetFontStyle()
        {
            // The text font and the color are stored separately in the model and are merged into
            // one FontStyle for the panel.
            return FontStyleConverter.ConvertTo(this.Model.Font, this.Model.Color);
        }

        /// <summary>
        /// Sets the text font style.
        /// </summary>
        /// <param name="fontStyle">The font style.</param>
        public void SetFontStyle(FontStyle fontStyle)
        {
            // The style is converted once, and both of the following commands read from that one
            // result.
            var interactiveFontStyle = FontStyleConverter.ConvertFrom(fontStyle);
            // The font and the color are recorded as two separate property changes, with the font
            // applied first.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Font, interactiveFontStyle);
            // The color comes from the converted style, so it stays consistent with the font
            // stored just before it.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Color, interactiveFontStyle.Color);
        }

        /// <summary>
        /// Gets the text value.
        /// </summary>
        /// <returns>The text value.</returns>
        public string GetText()
        {
            return this.Model.Text;
        }

        /// <summary>
        /// Sets the text value.
        /// </summary>
        /// <param name="value">The text value.</param>
        public void SetText(string value)
        {
            // The string is stored as it is given; there is no trimming or null check here.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Text, value);
        }

        /// <summary>
        /// Gets whether the text will clip
        /// </summary>
        /// <returns>The text clip bounds value.</returns>
        public bool GetClipTextToBounds()
        {
            return this.Model.ClipToBounds;
        }

        /// <summary>
        /// Sets whether the text will clip.
        /// </summary>
        /// <param name="value">The text clip bounds value.</param>
        public void SetClipTextToBounds(bool value)
        {
            this.ExecutePropertyChangeCommand(this.Model, m => m.ClipToBounds, value);
        }

        /// <summary>
        /// Sets the horizontal text alignment.
        /// </summary>
        /// <param name="value">The text alignment value.</param>
        public void SetHorizontalAlignment(int value)
        {
            // The cast is unchecked, so an integer that matches no HorizontalAlignment member is
            // stored as it is.
            this.ExecutePropertyChangeCommand(this.Model, m => m.HorizontalAlignment, (HorizontalAlignment)value);
        }

        /// <summary>
        /// Gets the horizontal text alignment value.
        /// </summary>
        /// <returns>The horizontal text alignment value.</returns>
        public int GetHorizontalAlignment()
        {
            // This returns the underlying integer of the enum, which is the same form that
            // SetHorizontalAlignment accepts.
            return (int)this.Model.HorizontalAlignment;
        }

        /// <summary>
        /// Sets the vertical text alignment.
        /// </summary>
        /// <param name="value">The text alignment</param>
        public void SetVerticalAlignment(int value)
        {
            // The cast is unchecked, so any integer is stored in VerticalAlignment, whether or not
            // it matches a defined member.
            this.ExecutePropertyChangeCommand(this.Model, m => m.VerticalAlignment, (VerticalAlignment)value);
        }

        /// <summary>
        /// Gets the vertical text alignment value.
        /// </summary>
        /// <returns>The vertical text alignment value.</returns>
        public int GetVerticalAlignment()
        {
            return (int)this.Model.VerticalAlignment;
        }

        /// <summary>
        /// Gets the font primitive of the text item.
        /// </summary>
        /// <returns>The font primitive.</returns>
        public IFontDrawingPrimitive GetPrimitiveFont()
        {
            // A new adapter is created on every call, so two calls return two different objects
            // over the same model.
            var font = new FontDrawingAdapter(this.Model);
            // The adapter's MEF imports are filled in before it is returned, so the caller
            // receives an object that is ready to use.
            ComponentCompositionService.SatisfyImportsOnce(font);
            return font;
        }
    }
}
