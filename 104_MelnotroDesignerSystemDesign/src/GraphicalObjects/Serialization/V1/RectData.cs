/*
 * A rectangle as origin and size. ToObject builds a WPF Rect, which throws ArgumentException if
 * Width or Height is negative.
 */
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptOut)]
    public class RectData
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public Rect ToObject()
        {
            return new Rect(X, Y, Width, Height);
        }
    }
}
