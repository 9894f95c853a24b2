/*
 * Holds a manufacturer name and aliases; the constructor copies the given list, so later changes
 * to the caller's list are not seen.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.PartProviders
{
    public class ManufacturerInfo
    {
        public string Name { get; }

        public IReadOnlyList<string> Aliases { get; }

        public ManufacturerInfo(string name, List<string> aliases)
        {
            Name = name;
            Aliases = new List<string>(aliases);
        }
    }
}
