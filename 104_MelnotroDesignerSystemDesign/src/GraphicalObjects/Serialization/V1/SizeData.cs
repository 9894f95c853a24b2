/*
 * Width and height as doubles. ToObject builds a WPF Size, which throws ArgumentException when
 * either value is negative.
 */
using Newtonsoft.Json;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class SizeData
    {
        public double Width { get; set; }
        public double Height { get; set; }

        public Size ToObject()
        {
            return new Size(Width, Height);
        }
    }
}
