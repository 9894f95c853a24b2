using Melnotro.Alnevio.Attributes;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    /// <summary>
    /// Removes the mapping from one Melnotro id to one Alnevio id.
    /// </summary>
    [Route("/DABAEE9C-5E3B-4209-AAFB-CD2E8D23D4BF")]
    public class RequestClearMelnotroIdToAlnevioId
    {
        #region Parameters
        [Category("Required")]
        [Description("Id of Melnotro component.")]
        public string MelnotroId { get; set; }

        [Category("Required")]
        [Description("Id of Alnevio component.")]
        public long AlnevioId { get; set; }
        #endregion
    }

    #endregion Request Parameters
}
