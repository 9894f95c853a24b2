using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    /// <summary>
    /// Replaces or sets the id mappings for one Melnotro vault; Mappings starts out empty rather
    /// than null.
    /// </summary>
    [Route("/D5E6BF76-BF3A-4284-AFCD-9B7BACC12F75")]
    public class RequestSetMelnotroVaultMappings
    {
        public RequestSetMelnotroVaultMappings()
        {
            Mappings = new List<MelnotroMappingItem>();
        }

        [Category("Required")]
        [Description("Melnotro Live Content Vault")]
        public string MelnotroVaultId { get; set; }

        [Category("Required")]
        [Description("List Id of Melnotro component and AlnevioID")]
        public List<MelnotroMappingItem> Mappings { get; set; }
    }
}
