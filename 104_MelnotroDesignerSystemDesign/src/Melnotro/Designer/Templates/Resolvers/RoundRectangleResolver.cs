/*
 * Converts a schematic round rectangle into one RoundRectangleTemplatePrimitive. It carries the
 * same outline, fill and bounding data as a plain rectangle, plus the two corner radii.
 */
using System.Windows;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class RoundRectangleResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            // Any object that is not a round rectangle, including null, yields an empty array.
            var schRoundRectangle = graphicalObject as ISch_RoundRectangle;
            if (schRoundRectangle == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new RoundRectangleTemplatePrimitive();
            var schLocation = schRoundRectangle.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Color = SchematicColorConverter.ConvertFrom(schRoundRectangle.GetState_Color());
            primitive.FillColor = SchematicColorConverter.ConvertFrom(schRoundRectangle.GetState_AreaColor());
            // Transparency is stored separately from FillColor, which is converted regardless.
            primitive.IsTransparent = schRoundRectangle.GetState_Transparent();
            primitive.Size = SchematicLineSizeConverter.Convert(schRoundRectangle.GetState_LineWidth());
            // Rect comes from the bounding rectangle in the same measurement system as the corner
            // radii below.
            primitive.Rect = SchematicRectangleConverter.Convert(schRoundRectangle.BoundingRectangle(), measurementSystem);
            // The corner radii go through the unit converter, like the rectangle.
            primitive.CornerXRadius = SchematicUnitValueConverter.Convert(schRoundRectangle.GetState_CornerXRadius(), measurementSystem);
            // The horizontal and vertical corner radii are kept as two separate values and never
            // merged into one.
            primitive.CornerYRadius = SchematicUnitValueConverter.Convert(schRoundRectangle.GetState_CornerYRadius(), measurementSystem);
            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
