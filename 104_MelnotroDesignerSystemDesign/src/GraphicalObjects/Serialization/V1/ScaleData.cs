/*
 * A scale as two doubles, Numenator over Denominator. No division is done here.
 */
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ScaleData
    {
        public double Numenator { get; set; }
        public double Denominator { get; set; }
    }
}
