using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Implementation.Globals;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Infrastructure.Commands.Attributes;









namespace Melnotro.Designer.SystemDesign.Services.Picture
{
    /// <summary>
    /// Corners are defined clockwise
    /// </summary>
    public enum Corner
    {
        /// <summary>
        /// No fixed corner means both dimensions are resized together.
        /// </summary>
        None = -1,
        TopLeft = 0,
        BottomLeft = 1,
        BottomRight = 2,
        TopRight = 3
    };

    /// <summary>
    /// Keeps picture resizing at the image's aspect ratio.
    /// </summary>
    public interface IPictureService
    {
        // fixedCorner = -1 mean that there is no fixed corner, fixedCorner change size in both dimensions simultaneously
        Rect GetRectMaintainAspectRatio ( PictureDocumentItem picture, Rect rect, Corner fixedCorner );

        void SetMaintainAspectRatio ( PictureDocumentItem picture );
    }
}
