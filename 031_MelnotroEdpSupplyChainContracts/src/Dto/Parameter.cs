namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    /// <summary>
    /// A named part parameter. ValueText and ValueUnit hold value and unit apart; Value is the
    /// value as shown, with the unit after it.
    /// </summary>
    public class Parameter
    {
        public string Name { get; }

        public string ValueText { get; }

        public string ValueUnit { get; }

        public string Value => string.IsNullOrEmpty(ValueUnit) ? ValueText : ValueText + " " + ValueUnit;

        public Parameter(string name, string value)
            : this(name, value, null)
        {
        }

        public Parameter(string name, string value, string unit)
        {
            Name = name;
            ValueText = value;
            ValueUnit = unit;
        }
    }
}
