/*
 * Integer coordinate pair used for each vertex of a drawing item.
 */
namespace Melnotro.Comments.DataProvider.Serialization.JSONs.Drawing
{
    public class JSONPoint
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
