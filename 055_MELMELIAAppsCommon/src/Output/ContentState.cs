using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output
{
    /// <summary>
    /// What a test output box shows, kept so that it can be shown again: its HTML (still being read
    /// when the state is taken), its zoom level and its snippets.
    /// </summary>
    public class ContentState
    {
        public ContentState(Task<string> html, double zoom, IEnumerable<SnippetEntry> snippets)
        {
            Html = html;
            Zoom = zoom;
            Snippets = snippets.ToList();
        }

        public Task<string> Html { get; }

        public double Zoom { get; }

        public IReadOnlyList<SnippetEntry> Snippets { get; }
    }
}
