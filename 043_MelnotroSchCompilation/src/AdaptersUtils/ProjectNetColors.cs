/*
 * Keeps per-net color info keyed by net name without regard to case, so "VCC" and "vcc" share one
 * entry. Looking up an unknown name returns null.
 */
using Melnotro.Sch.Compilation.Adapters;

namespace Melnotro.Sch.Compilation.AdaptersUtils;

internal class ProjectNetColors {
    private readonly Dictionary<string, NetInfoAdapter> netColors = new (StringComparer.OrdinalIgnoreCase);

    public RT_Workspace.INetInfo? GetNetInfoByName(string argNetName) {
        netColors.TryGetValue(argNetName, out var netInfo);
        return netInfo;
    }
    
    public void SetNetColorByName(string argNetName, uint argColor) {
        const uint defaultColor = 0x20000000;
        // Passing the default color removes the net's entry rather than storing it. Any other
        // color updates an existing entry in place or adds a new one.
        if (argColor != defaultColor) {
            if (netColors.TryGetValue(argNetName, out var netInfo)) {
                netInfo.SetNetColor(argColor);
            }
            else {
                netColors.Add(argNetName, new NetInfoAdapter(argNetName, argColor));    
            }
        }
        else {
            netColors.Remove(argNetName);
        }
    }
    
    public IEnumerable<RT_Workspace.INetInfo> GetAllNetInfo() {
        foreach (var info in netColors.Values) {
            yield return info;
        }
    }
    
    public void ClearAllNetColors() {
        netColors.Clear();
    }
}
