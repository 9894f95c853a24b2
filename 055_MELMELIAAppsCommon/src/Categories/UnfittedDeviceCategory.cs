/*
 * Device category whose membership is whatever the device query reports as unfitted. The regex and
 * BOM regexes given to the constructor play no part in ElementInCategory.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.AppsCommon.Categories
{
    public class UnfittedDeviceCategory : DeviceCategory
    {
        public UnfittedDeviceCategory(string displayName, string regExp, IEnumerable<BomFieldRegex> bomRegex, IEnumerable<string> possibleDeviceFilePaths = null) : base(displayName, regExp, bomRegex, possibleDeviceFilePaths)
        { }
        public override bool ElementInCategory(IDeviceSelectorQueryService deviceQuery, DeviceDescriptor element)
        {
            return deviceQuery.IsDeviceUnfitted(element);
        }
    }
}
