namespace Melnotro.GenericComponents.Contracts
{
    public enum FilterType
    {
        /// <summary>
        /// First member, so this is the default value of a FilterType.
        /// </summary>
        Unknown,
        Text,
        Numeric
    }
}
