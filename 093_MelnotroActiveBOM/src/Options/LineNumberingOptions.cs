/*
 * Holds a nullable start value and increment for line numbering. Changes are raised through
 * SetField. Both values can be copied between instances or saved to parameters, and null means
 * "not set". GetNullable reads them back, so a null value written by ExportTo returns as null
 * after ImportFrom.
 */
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Options
{
    public class LineNumberingOptions : NotifyPropertyChanged, ILineNumberingOptions
    {
        private int? startValue;

        public int? StartValue
        {
            get { return startValue; }
            set { SetField(ref startValue, value); }
        }

        private int? increment;

        public int? Increment
        {
            get { return increment; }
            set { SetField(ref increment, value); }
        }

        public void Assign(ILineNumberingOptions other)
        {
            // Assign goes through the property setters, so each value that changes raises its own
            // notification.
            StartValue = other.StartValue;
            Increment = other.Increment;
        }

        public void CopyFrom(ILineNumberingOptions source)
        {
            Assign(source);
        }

        public void CopyTo(ILineNumberingOptions destination)
        {
            destination.AsCopyable().Assign(this);
        }

        public void ExportTo(IParameterList destination)
        {
            destination.Set("StartValue", StartValue);
            destination.Set("Increment", Increment);
        }

        public void ImportFrom(IParameterList source)
        {
            StartValue = source.GetNullable<int>("StartValue");
            Increment = source.GetNullable<int>("Increment");
        }
    }
}
