/*
 * Base for AutoMapper value resolvers that read sheet template primitives; it finds the sheet
 * template in the mapping options and supplies a converter from template units to points.
 */
using AutoMapper;
using System;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.Templates;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Resolvers
{
    public abstract class BaseTemplateResolver
    {
        public abstract ResolutionResult Resolve(ResolutionResult source);

        protected Func<double, double> GetCoordinateConverter(TemplateMeasurementSystem measurementSystem)
        {
            // Metric, with millimetres, is the default; only Imperial templates switch to mils.
            Func<double, double> converter = v => MeasurementUnitsHelper.MmsToPoints(v);
            if (measurementSystem == TemplateMeasurementSystem.Imperial)
            {
                converter = v => MeasurementUnitsHelper.MilsToPoints(v);
            }
            return converter;
        }

        private TemplateMeasurementSystem GetMeasurementSystem(ResolutionResult source)
        {
            // A null template or null template properties fall back to Metric.
            return GetSheetTemplate(source)?.Properties?.MeasurementSystem ?? TemplateMeasurementSystem.Metric;
        }

        protected SheetTemplate GetSheetTemplate(ResolutionResult source)
        {
            // The template must be stored under the key SheetTemplate in the mapping options'
            // Items before mapping starts.
            return (SheetTemplate)source.Context.Options.Items["SheetTemplate"];
        }

        protected Func<double, double> GetCoordinateConverter(ResolutionResult source)
        {
            var measurementSystem = GetMeasurementSystem(source);
            return GetCoordinateConverter(measurementSystem);
        }
    }
}
