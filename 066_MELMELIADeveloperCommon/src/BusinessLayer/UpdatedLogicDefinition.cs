/*
 * Groups the logic devices of one device type that move to a new version, and tracks the lowest
 * old version among them.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.DeveloperCommon.BusinessLayer;

public class UpdatedLogicDefinition : IHasKey
{
    public string Key { get; private set; }
    public IEnumerable<LogicDevice> Devices => m_devices;
    public int PreviousVersion { get; private set; }
    public int NewVersion { get; private set; }


    private List<LogicDevice> m_devices = new List<LogicDevice>();

    public UpdatedLogicDefinition(string deviceTypeKey, int newVersion)
    {
        Key = deviceTypeKey;
        // A value of -1 marks that no device has been added yet.
        PreviousVersion = -1;
        NewVersion = newVersion;
    }

    public void AddDevice(LogicDevice ld, int oldVersion)
    {
        if (ld.DeviceTypeKey != Key)
        {
            throw new ArgumentException("LogicDevice added to wrong UpdateLogicDefinitionVersion");
        }

        // A device already present is not added again, but its oldVersion still counts toward the
        // minimum.
        if (!m_devices.Contains(ld))
        {
            m_devices.Add(ld);
        }

        // Keeps the minimum: adding devices from versions 3, then 1, then 2 leaves PreviousVersion
        // at 1.
        if (PreviousVersion == -1 || oldVersion < PreviousVersion)
        {
            PreviousVersion = oldVersion;
        }
    }
}
