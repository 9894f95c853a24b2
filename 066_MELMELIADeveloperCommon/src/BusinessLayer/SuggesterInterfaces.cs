using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Library;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>Suggests logic library types, and their footprints, for a device.</summary>
    public interface ILogicDeviceCategorisationSuggester
    {
        IEnumerable<LogicDeviceType> GetLogicDeviceSuggestions(DeviceDescriptor device);
        IEnumerable<LogicFootPrint> GetValidFootprints(DeviceDescriptor device, LogicDeviceType logicDeviceType);
    }

    /// <summary>Suggests passive device files (PDD) for a device, and links between power, ground or termination nets.</summary>
    public interface IPassiveDeviceCategorisationSuggester
    {
        IEnumerable<LibraryFile> GetPassiveSuggestions(DeviceDescriptor device, bool appendSeriesResistor = false);
        IEnumerable<LibraryFile> GetLinkSuggestions(DeviceDescriptor device, SuggestedDeviceType suggestion);
    }

    /// <summary>Suggests XJEase test device files for a device.</summary>
    public interface ITestDeviceCategorisationSuggester
    {
        IEnumerable<LibraryFile> GetSuggestions(DeviceDescriptor device);
    }
}
