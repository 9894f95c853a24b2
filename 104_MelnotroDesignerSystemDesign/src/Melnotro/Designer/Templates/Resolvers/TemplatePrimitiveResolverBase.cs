/*
 * Base class for the schematic-to-template resolvers. Each subclass implements Resolve for one
 * object kind, and GetFontById gives them a shared way to turn a schematic font id into a
 * TemplatePrimitiveFont.
 */
using System.Windows.Media;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal abstract class TemplatePrimitiveResolverBase : ITemplatePrimitiveResolver
    {
        public abstract SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject schPrimitive, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface);

        /// <summary>
        /// Fetches the font manager from the server interface on every call and reads the font spec
        /// through ref outputs. It copies the name, size and style flags into a new font. The using
        /// block disposes the ComObjectReleaser around the font manager once the spec is read.
        /// </summary>
        public TemplatePrimitiveFont GetFontById(int fontId, Color fontColor, ISch_ServerInterface serverInterface)
        {
            var fontManager = serverInterface.GetState_FontManager();
            var templateFont = new TemplatePrimitiveFont() { Color = fontColor };

            using (new ComObjectReleaser(fontManager))
            {
                int size = 0, rotation = 0;
                bool underline = false, italic = false, bold = false, strikeOut = false;
                string fontName = string.Empty;
                fontManager.GetFontSpec(fontId, ref size, ref rotation, ref underline, ref italic, ref bold, ref strikeOut, ref fontName);
                templateFont.FontName = fontName;
                templateFont.Size = size;
                templateFont.Underline = underline;
                templateFont.Bold = bold;
                templateFont.StrikeOut = strikeOut;
                templateFont.Italic = italic;
                templateFont.Color = fontColor;
            }

            return templateFont;
        }
    }
}
