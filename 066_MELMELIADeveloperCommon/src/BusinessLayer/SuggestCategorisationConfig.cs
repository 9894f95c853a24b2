/*
 * Groups the devices, suggested device type and BomField to display, plus two optional flags, into
 * one immutable value.
 */
using System.Collections.Generic;

using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer;

/// <summary>
/// Both flags default to false, so callers may omit them.
/// </summary>
public record SuggestCategorisationConfig(IList<DeviceDescriptor> Devices,
                                          SuggestedDeviceType Suggestions,
                                          BomField BomToDisplay,
                                          bool IsInDesignerPlugin = false,
                                          bool AutoAddTests = false);
