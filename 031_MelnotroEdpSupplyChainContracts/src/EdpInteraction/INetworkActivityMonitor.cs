namespace Melnotro.Edp.SupplyChain.Contracts.EdpInteraction
{
    public enum NetworkArea
    {
        MelnotroPortal,
        Suppliers,
        // The names the supply chain (029) and the vault storage (030) ask for.
        Unknown,
        SearchNetworkComponent,
        Portal = MelnotroPortal
    }
    
    public interface INetworkActivityMonitor
    {
        /// <summary>
        /// The isSilent flag is passed along with the area, so one area can be answered differently
        /// for silent and non-silent checks.
        /// </summary>
        bool IsAllowedInPreferences(NetworkArea area, bool isSilent);
    }
}
