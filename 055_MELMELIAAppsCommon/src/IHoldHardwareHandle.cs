/*
 * Owns a hardware handle on an XJLink: acquires and releases it, can lend it to another process as
 * teleport data and take it back, and raises events around acquiring and releasing.
 */
using System;
using MELMELIA.Hwif;

namespace MELMELIA.AppsCommon
{
    public interface IHoldHardwareHandle
    {
        event EventHandler<ReleasingHandleEventArgs> ReleasingHandle;
        event EventHandler HandleAcquired;
        event EventHandler HandleReleased;

        object Tag { get; set; }

        XJLink Link { get; }
        HardwareHandle Handle { get; }

        bool ReleaseHandle();

        bool CanReleaseHandle();

        HardwareHandle AcquireHandle();

        HardwareHandle AcquireHandle(HardwareConfig config);

        XJLink AcquireHardware();

        ITeleportData BorrowHandle(uint targetProcessId = 0);

        void ReturnHandle(ITeleportData teleportData);
    }
}
