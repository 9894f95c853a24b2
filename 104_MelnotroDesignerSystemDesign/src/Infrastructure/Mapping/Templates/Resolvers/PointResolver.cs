/*
 * Resolves the point property named like the destination member and converts both of its
 * coordinates from template units to points.
 */
using System;
using AutoMapper;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.Templates;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Resolvers
{
    public class PointResolver : BaseTemplateResolver
    {
        public override ResolutionResult Resolve(ResolutionResult source)
        {
            object v = ObjectHelper.GetPropertyValue((SheetTemplatePrimitive)source.Value, source.MemberName);
            if (v == null)
            {
                // A missing value maps to the origin (0,0).
                return source.New(new Point());
            }
            // The stored value must be a Point, or the unboxing throws.
            var point = (Point) v;
            Func<double, double> converter = GetCoordinateConverter(source);
            return source.New(new Point(converter(point.X), converter(point.Y)));
        }
    }
}
