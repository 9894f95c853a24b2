/*
 * An offset or direction as two doubles. ToObject returns a WPF Vector, for example X=1, Y=-2
 * gives Vector(1,-2).
 */
using Newtonsoft.Json;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class VectorData
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Vector ToObject()
        {
            return new Vector(X, Y);
        }
    }
}
