/*
 * Result wrapper holding the list of part choices an IPartChoiceManager returns.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice
{
    public class PartChoiceResult
    {
        public IList<PartChoice> PartChoices { get; set; }
    }
}
