namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry
{
    using System.Windows;

    using Rt_SystemDesign;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;

    /// <summary>
    /// Adapter for a Rectangle Drawing Item.
    /// </summary>
    public class RectangleDrawingObjectAdapter : GeometryDrawingObjectAdapter<RectangleDocumentItem>, IDrawingObjectRectangle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RectangleDrawingObjectAdapter"/> class.
        /// </summary>
        /// <param name="model">The rectangle document item.</param>
        /// <param name="document">The drawing document.</param>
        public RectangleDrawingObjectAdapter(RectangleDocumentItem model, DrawingDocumentAdapter document)
            : base(model, document)
        {
        }

        /// <summary>
        /// Gets the primitive type of this object.
        /// </summary>
        /// <returns>The primitive type.</returns>
        public override ObjectType GetPrimitiveType()
        {
            // The type tag must match the IDrawingObjectRectangle interface this class implements.
            return ObjectType.eIDrawingObjectRectangle;
        }

        /// <summary>
        /// Gets the star point x.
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
            // Rect is a struct, so a new Rect is built that copies Y, Width and Height from the
            // current value. The move is then recorded as one change of Rect.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rect, new Rect(value, this.Model.Rect.Y, this.Model.Rect.Width, this.Model.Rect.Height));
        }

        /// <summary>
        /// Gets the start point y.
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
            // the command is issued.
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
            // A negative height throws in the same way. Every other field is copied from the
            // current Rect.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rect, new Rect(this.Model.Rect.X, this.Model.Rect.Y, this.Model.Rect.Width, value));
        }

        /// <summary>
        /// Gets the fill style.
        /// </summary>
        /// <returns>The fill style.</returns>
        public FillStyle GetFillStyle()
        {
            // The model keeps its own fill representation, which is converted to the panel's
            // FillStyle on every read.
            return FillStyleConverter.ConvertTo(this.Model.FillStyle);
        }

        /// <summary>
        /// Sets the fill style.
        /// </summary>
        /// <param name="fillStyle">The fill style.</param>
        public void SetFillStyle(FillStyle fillStyle)
        {
            // The value is converted back to the model's fill type before it is recorded, so the
            // model never holds the panel's type.
            this.ExecutePropertyChangeCommand(this.Model, m => m.FillStyle, FillStyleConverter.ConvertFrom(fillStyle));
        }
    }
}
