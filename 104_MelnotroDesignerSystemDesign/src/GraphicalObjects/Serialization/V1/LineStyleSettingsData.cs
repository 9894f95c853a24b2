/*
 * Groups the thickness and dash-pattern preset arrays that DrawingDocumentOptionsData saves.
 */
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class LineStyleSettingsData
    {
        public LineThicknessPresetData[] ThicknessPresets { get; set; }

        public LineDashPatternPresetData[] DashPatternPresets { get; set; }
    }
}
