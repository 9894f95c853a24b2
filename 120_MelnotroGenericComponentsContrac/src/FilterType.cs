namespace Melnotro.GenericComponents.Contracts
{
    public enum FilterType
    {
        /// <summary>
        /// First member, so this is the default value of a FilterType.
        /// </summary>
        Unknown,
        Text,
        Numeric,

        // Names 019 uses for these kinds: a list of strings, a range of numbers.
        StringList = Text,
        NumberRange = Numeric
    }
}
