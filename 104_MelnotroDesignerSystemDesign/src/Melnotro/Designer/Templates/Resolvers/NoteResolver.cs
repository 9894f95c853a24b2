/*
 * Converts a schematic note into one NoteTemplatePrimitive. It carries text layout flags, border
 * and fill colours, alignment, author and collapsed state, and resolves the font through the base
 * class's GetFontById with the server interface.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class NoteResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            var schNote = graphicalObject as ISch_Note;
            // Returns an empty array for null or non-note input.
            if (schNote == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new NoteTemplatePrimitive();
            var schLocation = schNote.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Text = schNote.GetState_Text();
            primitive.WordWrap = schNote.GetState_WordWrap();
            primitive.ShowBorder = schNote.GetState_ShowBorder();
            primitive.ClipToRect = schNote.GetState_ClipToRect();
            // The text margin is a length, so it is converted to the measurement system just like
            // Location and Rect.
            primitive.Margin = SchematicUnitValueConverter.Convert(schNote.GetState_TextMargin(), measurementSystem);
            // One converted colour serves both as the outline Color and as the font colour passed
            // to GetFontById below.
            var color = SchematicColorConverter.ConvertFrom(schNote.GetState_Color());
            primitive.Color = color;
            // IsTransparent is copied separately from the fill, so FillColor is set even for a
            // transparent note.
            primitive.FillColor = SchematicColorConverter.ConvertFrom(schNote.GetState_AreaColor());
            primitive.IsTransparent = schNote.GetState_Transparent();
            primitive.Size = SchematicLineSizeConverter.Convert(schNote.GetState_LineWidth());
            primitive.Rect = SchematicRectangleConverter.Convert(schNote.BoundingRectangle(), measurementSystem);
            primitive.HorizontalAlign = SchematicHorizontalAlignConverter.Convert(schNote.GetState_Alignment());
            primitive.Author = schNote.GetState_Author();
            primitive.Collapsed = schNote.GetState_Collapsed();
            primitive.Font = GetFontById(schNote.GetState_FontId(), color, serverInterface);
            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
