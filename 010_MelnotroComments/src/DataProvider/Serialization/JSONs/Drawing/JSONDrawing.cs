/*
 * Serializable container that holds a drawing as an array of item records.
 */
namespace Melnotro.Comments.DataProvider.Serialization.JSONs.Drawing
{
    public class JSONDrawing
    {
        public JSONDrawingItem[] Items { get; set; }
    }
}
