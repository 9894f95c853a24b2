/*
 * Reads the "SchemeNames" metadata of a registered component, and gives an empty sequence when the
 * key is missing or does not hold a string sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using CefSharp;

namespace MELMELIA.BelriTix.Business
{
  internal static class ResourceHandlerExtensions
  {
    public static IEnumerable<string> GetSchemes<T>(this Meta<T> meta)
    {
      if (meta.Metadata.TryGetValue("SchemeNames", out object schemeNames) &&
          schemeNames is IEnumerable<string> names)
      {
        return names;
      }

      return Enumerable.Empty<string>();
    }
  }
}
