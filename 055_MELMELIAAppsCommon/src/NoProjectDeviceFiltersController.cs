using System;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.DI;
using MELMELIA.Settings;

namespace MELMELIA.AppsCommon
{
  /// <summary>
  /// The device filters while no project is open: the filters are still read from, edited in and
  /// saved to the settings folder, but there are no project devices, so no device matches a
  /// built-in filter.
  /// </summary>
  [Lifetime(Lifetime.SingleInstance), SettingsFolderId(FolderId.AppsCommon)]
  public class NoProjectDeviceFiltersController : DeviceFiltersController, IDeviceFiltersController
  {
    public NoProjectDeviceFiltersController(ISettingsStoreFolder settingsFolder)
      : base(null, new Lazy<IDeviceSelectorQueryService>(() => throw new InvalidOperationException("No project is open.")), settingsFolder)
    {
    }

    public new bool MatchesBuiltInFilter(DeviceDescriptor device, BuiltInFilterType filterType)
    {
      return false;
    }

    public new bool IsDeviceLowValueResistorOrConnector(DeviceDescriptor device)
    {
      return false;
    }
  }
}
