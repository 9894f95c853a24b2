/*
 * Converts a schematic rectangle into one RectangleTemplatePrimitive. Position and bounding
 * rectangle are expressed in the template measurement system, alongside outline colour, fill
 * colour, transparency and line width taken from the schematic object.
 */
using System.Windows;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class RectangleResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            // Null or non-rectangle input gives an empty array rather than null, so callers can
            // always append the result.
            var schRectangle = graphicalObject as ISch_Rectangle;
            if (schRectangle == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new RectangleTemplatePrimitive();
            var schLocation = schRectangle.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Color = SchematicColorConverter.ConvertFrom(schRectangle.GetState_Color());
            // FillColor is filled in even when IsTransparent is true, because the two are copied
            // independently.
            primitive.FillColor = SchematicColorConverter.ConvertFrom(schRectangle.GetState_AreaColor());
            primitive.IsTransparent = schRectangle.GetState_Transparent();
            primitive.Size = SchematicLineSizeConverter.Convert(schRectangle.GetState_LineWidth());
            primitive.Rect = SchematicRectangleConverter.Convert(schRectangle.BoundingRectangle(), measurementSystem);
            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
