/*
 * Asynchronously produces a suggestion string for a typed prefix, honouring cancellation.
 */
using System.Threading.Tasks;

namespace MELMELIA.Controls
{
    public delegate Task<string> AsyncSuggestionSource(string prefix, System.Threading.CancellationToken token);
}
