/*
 * A named dash-pattern preset: an integer id, dash lengths as a double array, and a system flag.
 */
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class LineDashPatternPresetData
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public double[] DashPattern { get; set; }
        public bool IsSystem { get; set; }
    }
}
