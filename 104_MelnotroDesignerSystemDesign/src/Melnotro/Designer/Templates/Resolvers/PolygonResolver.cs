/*
 * Converts a schematic polygon into one PolygonTemplatePrimitive. It carries outline and fill
 * settings plus the list of vertices, each converted to the template measurement system.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;
using rt_basic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class PolygonResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            var schPolygon = graphicalObject as ISch_Polygon;
            // Null or non-polygon input gives an empty array.
            if (schPolygon == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new PolygonTemplatePrimitive();
            var schLocation = schPolygon.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            primitive.Color = SchematicColorConverter.ConvertFrom(schPolygon.GetState_Color());
            primitive.FillColor = SchematicColorConverter.ConvertFrom(schPolygon.GetState_AreaColor());
            primitive.IsTransparent = schPolygon.GetState_Transparent();
            primitive.Size = SchematicLineSizeConverter.Convert(schPolygon.GetState_LineWidth());
            primitive.Rect = SchematicRectangleConverter.Convert(schPolygon.BoundingRectangle(), measurementSystem);

            var vertices = new List<Point>();
            // Vertex indices are 1-based here: with a vertex count of 3 the loop asks for vertices
            // 1, 2 and 3. The count is re-read from the schematic object on every pass.
            for (int i = 1; i <= schPolygon.GetState_VerticesCount(); ++i)
            {
                var vertex = schPolygon.GetState_Vertex(i);
                vertices.Add(new Point(SchematicUnitValueConverter.Convert(vertex.X, measurementSystem), SchematicUnitValueConverter.Convert(vertex.Y, measurementSystem)));
            }

            // With no vertices, Vertices is not assigned and keeps the primitive's default.
            // Otherwise the list is wrapped in a ReadOnlyCollection, which exposes that list
            // without copying it.
            if (vertices.Count > 0)
            {
                primitive.Vertices = new ReadOnlyCollection<Point>(vertices);
            }

            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
