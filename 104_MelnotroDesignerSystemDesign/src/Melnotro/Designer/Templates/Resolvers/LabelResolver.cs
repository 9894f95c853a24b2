/*
 * Converts a schematic label into one LabelTemplatePrimitive. It uses the base class's GetFontById
 * to turn the label's font id and colour into a font description through the server's font
 * manager.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class LabelResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            var schLabel = graphicalObject as ISch_Label;
            // Null or non-label input yields an empty array.
            if (schLabel == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new LabelTemplatePrimitive();
            var schLocation = schLabel.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Text = schLabel.GetState_Text();
            primitive.Mirrored = schLabel.GetState_IsMirrored();
            // The colour is not stored on the primitive itself. It reaches the output only as the
            // font colour passed to GetFontById.
            var color = SchematicColorConverter.ConvertFrom(schLabel.GetState_Color());
            primitive.Orientation = SchematicRotationConverter.Convert(schLabel.GetState_Orientation());
            primitive.Justification = SchematicJustificationConverter.Convert(schLabel.GetState_Justification());
            primitive.Font = GetFontById(schLabel.GetState_FontId(), color, serverInterface);
            primitive.Rect = SchematicRectangleConverter.Convert(schLabel.BoundingRectangle(), measurementSystem);
            // A label object may also implement the hyperlink interface. URL is set only in that
            // case; otherwise it keeps whatever default the primitive has.
            var hyperlink = schLabel as ISch_Hyperlink;
            if (hyperlink != null)
            {
                primitive.URL = hyperlink.GetState_Url();
            }

            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
