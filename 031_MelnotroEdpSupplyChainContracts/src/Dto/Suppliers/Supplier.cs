/*
 * Describes a supplier: Id, name, a preferred flag and a list of aliases.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto.Suppliers
{
    public class Supplier
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool IsPreferred { get; set; }

        public IList<string> Aliases { get; set; }
    }
}
