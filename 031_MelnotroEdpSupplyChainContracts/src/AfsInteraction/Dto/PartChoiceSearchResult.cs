using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto
{
    public class PartChoiceSearchResult
    {
        public IList<ComponentInfo> Components { get; set; }

        public static PartChoiceSearchResult CreateEmpty()
        {
            return new PartChoiceSearchResult { Components = new List<ComponentInfo>() };
        }
    }
}
