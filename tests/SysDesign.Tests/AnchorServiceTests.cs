using System.Windows;
using System.Windows.Forms;
using Melnotro.Designer.SdDrawing.Implementation.Data;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Xunit;

namespace SysDesign.Tests
{
    public class AnchorServiceTests
    {
        // Resizing a page: the page control hands every item of the page to the anchor service with the change of the
        // size (width 800 -> 1000, height +100), then of the margins (left +10, right +10 given as -10).
        [Fact]
        public void PageChange_MovesItemsWithTheEdgesTheyAreAnchoredTo()
        {
            var service = new AnchorService();
            var titleBlock = new PictureDocumentItem(1) { Rect = new Rect(700, 500, 80, 40), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var border = new LineDocumentItem(2) { StartPoint = new Point(10, 10), EndPoint = new Point(10, 500), Anchor = AnchorStyles.Top | AnchorStyles.Left };
            var drawing = new LineDocumentItem(3) { StartPoint = new Point(300, 300), EndPoint = new Point(400, 300) };

            foreach (var item in new Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.DrawingDocumentItem[] { titleBlock, border, drawing })
                service.ApplyAnchorToPrimitive(item, new Vector(1000 - 800, 100));

            Assert.Equal(new Rect(900, 600, 80, 40), titleBlock.Rect);
            Assert.Equal(new Point(10, 10), border.StartPoint);
            Assert.Equal(new Point(300, 300), drawing.StartPoint);

            foreach (var item in new Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.DrawingDocumentItem[] { titleBlock, border, drawing })
                service.ApplyAnchorToPrimitive(item, new Vector(10, 0), -new Vector(10, 0));

            Assert.Equal(new Rect(890, 600, 80, 40), titleBlock.Rect);
            Assert.Equal(new Point(20, 10), border.StartPoint);
            Assert.Equal(new Point(20, 500), border.EndPoint);
            Assert.Equal(new Point(300, 300), drawing.StartPoint);
        }
    }
}
