/*
 * Tests a net's name against a regex, recording whether anything matched and whether some single
 * match covers the whole name.
 */
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.DeveloperCommon.BusinessLayer.NetCategorisation;

public readonly struct NetNameRegexMatch
{
    public bool HasMatch { get; init; }

    public static NetNameRegexMatch Null { get; }
    public bool ExactMatch { get; init; }

    public NetNameRegexMatch(System.Text.RegularExpressions.Regex regex, NetDescriptor net)
    {
        var netName = net.NetName;
        var matches = regex.Matches(netName).OfType<System.Text.RegularExpressions.Match>();
        HasMatch = matches.Any();
        // Pattern "A" on name "AA" matches twice, but neither match equals "AA", so ExactMatch
        // stays false.
        ExactMatch = matches.Any(m => m.Value == netName);
    }
}
