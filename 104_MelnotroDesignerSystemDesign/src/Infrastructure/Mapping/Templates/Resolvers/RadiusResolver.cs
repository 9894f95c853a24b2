/*
 * Resolves the radius property named like the destination member and scales it from template units
 * to points like a single coordinate.
 */
using System;
using AutoMapper;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.Templates;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Resolvers
{
    public class RadiusResolver : BaseTemplateResolver
    {
        public override ResolutionResult Resolve(ResolutionResult source)
        {
            object v = ObjectHelper.GetPropertyValue((SheetTemplatePrimitive)source.Value, source.MemberName);
            if (v == null)
            {
                // A missing value gives radius 0; a stored value must be a boxed double for the
                // cast below to succeed.
                return source.New(0d);
            }
            var radius = (double)v;
            Func<double, double> converter = GetCoordinateConverter(source);
            return source.New(converter(radius));
        }
    }
}
