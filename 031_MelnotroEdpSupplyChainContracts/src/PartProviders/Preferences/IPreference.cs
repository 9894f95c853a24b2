namespace Melnotro.Edp.SupplyChain.Contracts.PartProviders.Preferences
{
    /// <summary>
    /// Marks the preference object of a part provider.
    /// </summary>
    public interface IPreference
    {
    }
}
