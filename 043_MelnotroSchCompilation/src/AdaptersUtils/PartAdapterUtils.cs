/*
 * Returns the part's pin count from its schematic data, or the pin list's count when that value is
 * not positive.
 */
using Melnotro.Sch.Compilation.Adapters;

namespace Melnotro.Sch.Compilation.AdaptersUtils;

public static class PartAdapterUtils {
    public static int GetAllPinCount(PartAdapter part, IReadOnlyList<NetItemPinAdapter> pins) {
        var allPinCount = part.PartInfo.Part.SchData.GetAllPinCount();
        return allPinCount <= 0 ? pins.Count : allPinCount;
    }
}
