using Melnotro.Edp.SupplyChain.Contracts.PartProviders.Preferences;

namespace Melnotro.Edp.SupplyChain.MelreRen
{
    /// <summary>
    /// Keeps the provider's preference text in the host's options of the supply chain server.
    /// </summary>
    internal class HostPreferenceRepository : IPreferenceRepository
    {
        private const string ServerName = "Melnotro.Edp.SupplyChain";
        private const string Section = "Alnevio";
        private const string Name = "Preference";

        public string LoadSettings()
        {
            return DXP.Utils.ServerOptionsReader(ServerName)?.ReadString(Section, Name, string.Empty);
        }

        public void SaveSettings(string settings)
        {
            DXP.Utils.ServerOptionsWriter(ServerName)?.WriteString(Section, Name, settings);
        }
    }
}
