/*
 * Builds one EllipticalArcTemplatePrimitive from a schematic elliptical arc. It combines the
 * ellipse fields (two radii) with the arc fields (start and end angle), plus the converted
 * position, bounding rectangle, colour and line width.
 */
using System.Windows;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class EllipticalArcResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            // Null input, or any object that is not an elliptical arc, yields an empty array,
            // never null.
            var schEllipticalArc = graphicalObject as ISch_EllipticalArc;
            if (schEllipticalArc == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new EllipticalArcTemplatePrimitive();
            var schLocation = schEllipticalArc.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Color = SchematicColorConverter.ConvertFrom(schEllipticalArc.GetState_Color());
            primitive.Size = SchematicLineSizeConverter.Convert(schEllipticalArc.GetState_LineWidth());
            primitive.Rect = SchematicRectangleConverter.Convert(schEllipticalArc.BoundingRectangle(), measurementSystem);
            // Radius and SecondaryRadius pass through the unit converter so they match the units
            // of Location and Rect.
            primitive.Radius = SchematicUnitValueConverter.Convert(schEllipticalArc.GetState_Radius(), measurementSystem);
            primitive.SecondaryRadius = SchematicUnitValueConverter.Convert(schEllipticalArc.GetState_SecondaryRadius(), measurementSystem);
            // The angles are copied as the schematic reports them, with no unit or
            // measurement-system conversion, unlike every length above.
            primitive.StartAngle = schEllipticalArc.GetState_StartAngle();
            primitive.EndAngle = schEllipticalArc.GetState_EndAngle();
            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
