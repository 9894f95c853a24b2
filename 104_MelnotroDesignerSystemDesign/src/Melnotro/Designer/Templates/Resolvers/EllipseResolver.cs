/*
 * Turns a schematic ellipse into one EllipseTemplatePrimitive. It converts position, bounding
 * rectangle and both radii to the template measurement system, and maps colour, line width and
 * transparency.
 */
using System.Windows;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class EllipseResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            // Null or non-ellipse input returns an empty array, never null, so callers can append
            // the result without checks.
            var schEllipse = graphicalObject as ISch_Ellipse;
            if (schEllipse == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new EllipseTemplatePrimitive();
            var schLocation = schEllipse.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Color = SchematicColorConverter.ConvertFrom(schEllipse.GetState_Color());
            primitive.Size = SchematicLineSizeConverter.Convert(schEllipse.GetState_LineWidth());
            primitive.Rect = SchematicRectangleConverter.Convert(schEllipse.BoundingRectangle(), measurementSystem);
            // Both radii use the same measurement system as Location and Rect, so every length on
            // the primitive shares one unit.
            primitive.Radius = SchematicUnitValueConverter.Convert(schEllipse.GetState_Radius(), measurementSystem);
            primitive.SecondaryRadius = SchematicUnitValueConverter.Convert(schEllipse.GetState_SecondaryRadius(), measurementSystem);
            primitive.IsTransparent = schEllipse.GetState_Transparent();
            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
