/*
 * Turns a schematic arc into a single ArcTemplatePrimitive. Positions, lengths and the bounding
 * rectangle go through the unit converter for the given measurement system, and colour and line
 * width go through their own converters. The start and end angles are copied unchanged.
 */
using System.Windows;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class ArcResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            // The as-cast yields null both for a null input and for any object that is not an arc.
            // Either case gives an empty array rather than an exception.
            var schArc = graphicalObject as ISch_Arc;
            if (schArc == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new ArcTemplatePrimitive();
            var schLocation = schArc.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Color = SchematicColorConverter.ConvertFrom(schArc.GetState_Color());
            primitive.Size = SchematicLineSizeConverter.Convert(schArc.GetState_LineWidth());
            primitive.Rect = SchematicRectangleConverter.Convert(schArc.BoundingRectangle(), measurementSystem);
            primitive.Radius = SchematicUnitValueConverter.Convert(schArc.GetState_Radius(), measurementSystem);
            primitive.StartAngle = schArc.GetState_StartAngle();
            primitive.EndAngle = schArc.GetState_EndAngle();
            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
