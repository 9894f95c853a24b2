/*
 * Collects every help file reachable through merge lists from a root, breadth first, recording
 * each file with the file that merged it.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MELMELIA.BelriTix.Business
{
  internal static class IHelpArchiveFactoryExtensions
  {
    public static async Task<MergedFileCollection> GetAllMergedFilesAsync(this IHelpArchiveFactory factory, string root, CancellationToken cancelToken)
    {
      var result = new MergedFileCollection(root);

      // Count grows during the loop, so files appended in this pass are visited too, and names
      // already present are skipped, which stops cycles. Example: root A merges B and C, and B
      // merges A; the result is A, B, C.
      for (var i = 0; i < result.Count; i++)
      {
        cancelToken.ThrowIfCancellationRequested();

        var parent = result[i];
        var children = (await factory.Open(parent).Merges)
          .Select(Help.BelriTixUri.FixupFilename)
          .Where(f => f.Length > 0 && factory.Exists(f) && !result.Any(x => IO.PathUtils.PathsEqual(x, f)));

        foreach (var child in children)
        {
          result.Add(parent, child);
        }
      }

      return result;
    }
  }
}
