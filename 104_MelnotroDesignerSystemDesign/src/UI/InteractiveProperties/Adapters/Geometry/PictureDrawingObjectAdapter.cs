namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry
{
    using System.Windows;

    using Rt_SystemDesign;

    using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

    /// <summary>
    /// Adapter for a Picture Item.
    /// </summary>
    public class PictureDrawingObjectAdapter : DrawingItemObjectAdapter<PictureDocumentItem>, IDrawingObjectPicture
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PictureDrawingObjectAdapter"/> class.
        /// </summary>
        /// <param name="model">The picture document item.</param>
        /// <param name="document">The drawing document adapter.</param>
        public PictureDrawingObjectAdapter(PictureDocumentItem model, DrawingDocumentAdapter document)
            : base(model, document)
        {
        }

        /// <summary>
        /// Gets the type of the primitive.
        /// </summary>
        /// <returns>The primitive type.</returns>
        public override ObjectType GetPrimitiveType()
        {
            // The type tag must match the IDrawingObjectPicture interface this class implements.
            return ObjectType.eIDrawingObjectPicture;
        }

        /// <summary>
        /// Gets the star point x value.
        /// </summary>
        /// <returns>The star point x value.</returns>
        public double GetStartPointX()
        {
            // The position and size of a picture are kept in a single WPF Rect, so every getter
            // reads one field of it.
            return this.Model.Rect.X;
        }

        /// <summary>
        /// Sets the start point x value.
        /// </summary>
        /// <param name="value">The start point x value.</param>
        public void SetStartPointX(double value)
        {
            // Rect is a struct, so changing X means building a whole new Rect that copies the
            // other three fields from the current value. The result is recorded as a single change
            // of Rect.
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
        /// Gets the width.
        /// </summary>
        /// <returns>The picture width.</returns>
        public double GetWidth()
        {
            return this.Model.Rect.Width;
        }

        /// <summary>
        /// Sets the picture width.
        /// </summary>
        /// <param name="value">The picture width.</param>
        public void SetWidth(double value)
        {
            // The WPF Rect constructor throws an ArgumentException if the width is negative, so a
            // negative value fails here before any command runs.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rect, new Rect(this.Model.Rect.X, this.Model.Rect.Y, value, this.Model.Rect.Height));
        }

        /// <summary>
        /// Gets the pictures height.
        /// </summary>
        /// <returns>The picture height.</returns>
        public double GetHeight()
        {
            return this.Model.Rect.Height;
        }

        /// <summary>
        /// Sets the picture height.
        /// </summary>
        /// <param name="value">The picture height.</param>
        public void SetHeight(double value)
        {
            // A negative height throws in the Rect constructor in the same way. A height of zero
            // is accepted.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rect, new Rect(this.Model.Rect.X, this.Model.Rect.Y, this.Model.Rect.Width, value));
        }

        /// <summary>
        /// Gets the picture rotation.
        /// </summary>
        /// <returns>The picture rotation.</returns>
        public int GetRotation()
        {
            // The enum value is returned as its underlying integer, which is the form the panel
            // works with.
            return (int)this.Model.Rotation;
        }

        /// <summary>
        /// Sets the picture rotation.
        /// </summary>
        /// <param name="value">The picture rotation.</param>
        public void SetRotation(int value)
        {
            // Casting an int to an enum in C# does not check the value. A number that matches no
            // OrthogonalRotation member is stored as it is.
            this.ExecutePropertyChangeCommand(this.Model, m => m.Rotation, (OrthogonalRotation)value);
        }

        /// <summary>
        /// Gets whether the pictures aspect ratio should be maintained.
        /// </summary>
        /// <returns>A boolean value.</returns>
        public bool GetMaintainAspectRatio()
        {
            return this.Model.MaintainAspectRatio;
        }

        /// <summary>
        /// Sets whether the pictures aspect ratio should be maintained.
        /// </summary>
        /// <param name="value">A boolean value.</param>
        public void SetMaintainAspectRatio(bool value)
        {
            // This only stores the flag. Nothing here rescales the current Rect when the flag is
            // turned on.
            this.ExecutePropertyChangeCommand(this.Model, m => m.MaintainAspectRatio, value);
        }
    }
}
