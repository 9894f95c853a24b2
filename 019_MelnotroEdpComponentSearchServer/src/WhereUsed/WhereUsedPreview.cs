/*
 * Result holder for a preview: on success it carries Url and, for projects, Data; on failure it
 * carries ErrorMessage.
 */
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.WhereUsed
{
    public class WhereUsedPreview : IWhereUsedPreview
    {
        public string Url { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public byte[] Data { get; set; }
    }
}
