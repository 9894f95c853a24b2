/*
 * A named line-thickness preset: an integer id, the thickness as a double, and a flag for system
 * presets.
 */
using System.Windows;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class LineThicknessPresetData
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public double Thickness { get; set; }

        public bool IsSystem { get; set; }
    }
}
