/*
 * A page point as two doubles. ToObject returns a WPF Point, for example X=3, Y=4 gives
 * Point(3,4).
 */
using Newtonsoft.Json;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class PointData
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point ToObject()
        {
            return new Point(X, Y);
        }
    }
}
