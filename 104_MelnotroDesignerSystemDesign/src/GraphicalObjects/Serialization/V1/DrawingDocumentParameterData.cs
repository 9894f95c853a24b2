/*
 * A named document parameter, stored as two plain strings.
 */
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    internal class DrawingDocumentParameterData
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
