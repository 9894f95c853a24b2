/*
 * Groups three dependencies into one positional record with value-based equality and init-only
 * properties.
 */
using MELMELIA.AppsCommon.QueryProject;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer;

public record GetPropertiesServices(
    PinAccessCollection PinAccess,
    ExplorerBusService BusService,
    ConstantValueStore ConstantStore);
