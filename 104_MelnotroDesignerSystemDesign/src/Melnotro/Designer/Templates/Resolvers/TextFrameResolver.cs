/*
 * Converts a schematic text frame into one TextFrameTemplatePrimitive with its text, layout flags,
 * margin, colours, line width, alignment and font. The font is resolved through the base class's
 * GetFontById and the server interface.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class TextFrameResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            var schTextFarme = graphicalObject as ISch_TextFrame;
            // Null or non-text-frame input gives an empty array.
            if (schTextFarme == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new TextFrameTemplatePrimitive();
            var schLocation = schTextFarme.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Text = schTextFarme.GetState_Text();
            primitive.WordWrap = schTextFarme.GetState_WordWrap();
            primitive.ShowBorder = schTextFarme.GetState_ShowBorder();
            primitive.ClipToRect = schTextFarme.GetState_ClipToRect();
            // The margin is a length, so it goes through the unit converter like Location and
            // Rect.
            primitive.Margin = SchematicUnitValueConverter.Convert(schTextFarme.GetState_TextMargin(), measurementSystem);
            // The outline colour is computed once and reused as the font colour, so text and
            // border share one colour.
            var color = SchematicColorConverter.ConvertFrom(schTextFarme.GetState_Color());
            primitive.Color = color;
            primitive.FillColor = SchematicColorConverter.ConvertFrom(schTextFarme.GetState_AreaColor());
            // Transparency is copied next to FillColor, and the fill colour is converted either
            // way.
            primitive.IsTransparent = schTextFarme.GetState_Transparent();
            primitive.Size = SchematicLineSizeConverter.Convert(schTextFarme.GetState_LineWidth());
            primitive.Rect = SchematicRectangleConverter.Convert(schTextFarme.BoundingRectangle(), measurementSystem);
            primitive.HorizontalAlign = SchematicHorizontalAlignConverter.Convert(schTextFarme.GetState_Alignment());
            // GetFontById runs last and queries the server's font manager for this font id.
            primitive.Font = GetFontById(schTextFarme.GetState_FontId(), color, serverInterface);
            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
