/*
 * Declares the metric and imperial measurement systems and a provider that parses and formats
 * lengths and angles. Length parsing takes a default system.
 */
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.Interfaces.Units
{
    public enum MeasurementSystem
    {
        Metric,
        Imperial
    }

    public interface IMeasurementUnitConversionsProvider
    {
        MeasurementSystem CurrentMeasurementSystem { get; }

        double  ParseAngle ( string str );
        double  ParseLength ( string str, MeasurementSystem defaultSystem );
        /// <summary>
        /// This overload also reports, through an out parameter, which system the string was read
        /// in.
        /// </summary>
        double  ParseLength ( string str, MeasurementSystem defaultSystem, out MeasurementSystem system );
        /// <summary>
        /// The Try form returns a bool and gives both the value and the system as out parameters.
        /// </summary>
        bool    TryParseLength ( string str, MeasurementSystem defaultSystem, out double value, out MeasurementSystem system );
        string  ToLengthString ( double value, MeasurementSystem system );
        string ToAngleString( double value);

        IComponentCompositionService ComponentCompositionService { get; }
    }
}
