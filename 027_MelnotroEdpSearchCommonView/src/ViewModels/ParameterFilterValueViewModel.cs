/*
 * A parameter filter value that, when its descriptor has a unit, tries to read a number from the
 * value text. Digital values with a unit are shown through the value converter, and any other
 * value shows its raw text. DisplayValue and BreadcrumpText are both fixed at construction.
 */
using System;
using Melnotro.Controls.Wpf;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Converters;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public class ParameterFilterValueViewModel : FilterValueViewModel
    {
        private readonly ParameterFilterValue value;
        private readonly ValueKind valueKind;
        private IDimUnit unit;
        private long? resultsCount;
        private DimValue dimvalue;
        public double? DigitalValue { get; private set; }

        public override string DisplayValue { get; }

        public override string BreadcrumpText { get; }

        public long? ResultsCount
        {
            get { return resultsCount; }
            set { Set(ref resultsCount, value); }
        }

        public override bool IsMatch(string filter)
        {
            return IsMatchByBaseRule(filter);
        }

        public ParameterFilterValueViewModel(IEventManager eventManager, ParameterFilterValue value, ValueDescriptor descriptor)
            :base(eventManager, value)
        {
            this.value = value;
            this.unit = descriptor.Unit;
            this.valueKind = descriptor.ValueKind;

            // Must run before GetDisplayName, since it sets DigitalValue and may replace unit.
            TryParseDigitalValue();

            BreadcrumpText = DisplayValue = GetDisplayName();
            ResultsCount = value.ResultsCount;
        }

        private void TryParseDigitalValue()
        {
            if (unit != null)
            {
                DimValue dimvalue;
                // With a known unit, the text is parsed as a dimensional value in that unit; if
                // the parse reports a different unit, that unit replaces the descriptor's.
                if (!UnitsHelper.IsUnkown(unit) && DimValue.TryParse(value.Value, unit.Id, out dimvalue))
                {
                    this.dimvalue = dimvalue;
                    DigitalValue = dimvalue.Value;
                    if (dimvalue.DimUnitId != unit.Id)
                    {
                        unit = dimvalue.DimUnit;
                    }
                }
                else
                {
                    double number;
                    // When the unit is unknown or the dimensional parse fails, NormalizedValue is
                    // parsed as an invariant-culture number and unit is left unchanged.
                    if (NumericParser.TryParseToDoubleInvariant(value.NormalizedValue, out number))
                    {
                        DigitalValue = number;
                    }
                }
            }
        }

        private string GetDisplayName()
        {
            // The converter is used only for the digital kind with a unit and a parsed number; in
            // every other case value.Value is shown as it is.
            return valueKind == ValueKind.Digital && unit != null && DigitalValue.HasValue ?
                ValueToDisplayValueConverter.Convert(DigitalValue, unit) : value.Value;
        }
    }
}
