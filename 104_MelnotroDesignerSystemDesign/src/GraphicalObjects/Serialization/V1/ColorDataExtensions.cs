using System.Windows.Media;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    public static class ColorDataExtensions
    {
        /// <summary>The stored colour as the options' colour value (alpha, red, green, blue).</summary>
        public static Color ToRgba(this ColorData data)
        {
            return data.ToObject();
        }
    }
}
