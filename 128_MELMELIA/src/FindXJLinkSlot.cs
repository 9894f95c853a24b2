using System;
using MELMELIA.XJLinkManager;

/// <summary>
/// Caches state for the FindXJLinkSlot callback.
/// </summary>
partial class FindXJLinkSlot
{
    private unsafe sbyte* m_devicePath;
    private int m_slot;

    /// <summary>
    /// Find the slot for the XJLink with the specified device path.
    /// </summary>
    public unsafe int Find(string devicePath)
    {
        m_devicePath = MELMELIA.Common.InteropUtils.ConvertManagedString(
            devicePath);

        // -1 is returned when the callback finds no XJLink with a matching device path.
        m_slot = -1;

        // We use a callback rather than inspecting the XJLINK_INFO 
        // structure directly so that the manager is free to use any data 
        // structure to track plugged in XJLink modules.
        IsManager.EnumerateXJLinks(Callback);
        // The callback reads this instance's fields, so the instance is kept reachable until the
        // enumeration has returned.
        GC.KeepAlive(this);

        return m_slot;
    }
}
