/*
 * Breaks a schematic polyline into separate LineTemplatePrimitive segments, one per pair of
 * consecutive vertices. Every segment shares the polyline's style, width, colour and unique id,
 * the id being stored as its Group.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;
using rt_basic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class PolylineResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            // The list is typed to the line primitive, and its array is returned as
            // SheetTemplatePrimitive[] through array covariance. Storing another primitive type
            // into that array would throw ArrayTypeMismatchException.
            var primitives = new List<LineTemplatePrimitive>();
            
            var schPolyline = graphicalObject as ISch_Polyline;
            if (schPolyline == null)
            {
                return primitives.ToArray();
            }

            var style = SchematicLineStyleConverter.Convert(schPolyline.GetState_LineStyle());
            var width = SchematicLineSizeConverter.Convert(schPolyline.GetState_LineWidth());
            var color = SchematicColorConverter.ConvertFrom(schPolyline.GetState_Color());

            var vertices = new List<Point>();
            // Indices are 1-based, running from 1 up to the count inclusive.
            for (int i = 1; i <= schPolyline.GetState_VerticesCount(); i++)
            {
                var vertex = schPolyline.GetState_Vertex(i);
                vertices.Add(new Point(SchematicUnitValueConverter.Convert(vertex.X, measurementSystem), SchematicUnitValueConverter.Convert(vertex.Y, measurementSystem)));
            }

            // Fewer than two vertices makes no segment and returns an empty array. For four
            // vertices v0 to v3 the loop builds three segments: v0-v1, v1-v2 and v2-v3.
            if (vertices.Count > 1)
            {
                for (int i = 1; i < vertices.Count; i++)
                {
                    var primitive = new LineTemplatePrimitive(vertices[i - 1], vertices[i])
                    {
                        Group = schPolyline.GetState_UniqueId(),
                        Size = width,
                        Style = style,
                        Color = color
                    };

                    primitives.Add(primitive);
                } 
            }

            return primitives.ToArray();
        }
    }
}
