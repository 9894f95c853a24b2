/*
 * Record holding a set of core names together with Tdi and Tdo strings.
 */
using System.Collections.Generic;

namespace MELMELIA.ProjectClasses.Variants.Validation
{
  public record ChainNameAndPins(
      IEnumerable<string> CoreNames,
      string Tdi,
      string Tdo
      );
}
