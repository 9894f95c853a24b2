/*
 * Returns snippet lines looked up by formatter and snippet id, and releases a formatter by its id.
 */
using System.Collections.Generic;

namespace MELMELIA.XJEase.Runtime.Isolation
{
    internal interface ISnippetServer
    {
        List<string> GetSnippet(string formatterId, string snippetId);

        void ReleaseFormatter(string formatterId);
    }
}
