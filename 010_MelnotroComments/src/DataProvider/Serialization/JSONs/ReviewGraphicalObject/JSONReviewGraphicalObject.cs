/*
 * Shapes for the JSON graphical object read from the SerializedData entry: an anchor id, offsets,
 * a position and a list of polylines, each an array of points.
 */
namespace Melnotro.Comments.DataProvider.Serialization.JSONs.ReviewGraphicalObject
{
    public class JSONPoint
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class JSONReviewGraphicalObject
    {
        public string Anchor { get; set; }
        public int AnchorOffsetX { get; set; }
        public int AnchorOffsetY { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public JSONPoint[][] Vertices { get; set; }
    }
}
