/*
 * Resolves a rectangle from a template primitive and converts its corners from template units to
 * points.
 */
using System;
using AutoMapper;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.Templates;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Resolvers
{
    public class RectangleResolver : BaseTemplateResolver
    {
        private readonly string propertyPath;

        public RectangleResolver(string propertyPath)
        {
            this.propertyPath = propertyPath;
        }

        public RectangleResolver() {}

        public override ResolutionResult Resolve(ResolutionResult source)
        {
            // An explicit path given to the constructor wins; the parameterless constructor leaves
            // it null, so the destination member name is used instead.
            object v = ObjectHelper.GetPropertyValue((SheetTemplatePrimitive)source.Value, propertyPath ?? source.MemberName);
            if (v == null)
            {
                // A missing value gives a zero-size Rect at the origin.
                return source.New(new Rect());
            }
            var rectangle = (Rect) v;
            Func<double, double> converter = GetCoordinateConverter(source);
            // Both corners are converted and the Rect is rebuilt from them, so its width and
            // height are scaled as well.
            var topLeft = new Point(converter(rectangle.TopLeft.X), converter(rectangle.TopLeft.Y));
            var bottomRight = new Point(converter(rectangle.BottomRight.X), converter(rectangle.BottomRight.Y));
            return source.New(new Rect(topLeft, bottomRight));
        }
    }
}
