/*
 * Identifies an item and vault and carries its part choices both as initially loaded and as
 * updated.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice
{
    public class PartChoiceUpdateRequest
    {
        public string ItemGuid { get; set; }
        public string VaultGuid { get; set; }
        public IEnumerable<PartChoice> InitialPartChoices { get; set; }
        public IEnumerable<PartChoice> PartChoices { get;set; }
    }
}
