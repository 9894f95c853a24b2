/*
 * Tracks XJLink hardware links and the current link, raising events as links are added or removed,
 * and manages which IHoldHardwareHandle owner holds the hardware handle.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Hwif;

namespace MELMELIA.AppsCommon
{
    public interface IHardwareHelper
    {
        event EventHandler<LinkEventArgs> LinkAdded;
        event EventHandler<LinkEventArgs> LinkRemoved;

        XJLink CurrentLink { get; set; }
        IHoldHardwareHandle CurrentOwner { get; }
        IEnumerable<XJLink> XJLinks { get; }
        bool IsSingleXJLinkApplication { get; set; }

        void Start();
        /// <summary>
        /// Registers a callback used to show error messages.
        /// </summary>
        void ShowErrorHandler(Action<ErrorMessageEventArgs> showError);

        HardwareHandle AcquireHardwareHandle(IHoldHardwareHandle newOwner, HardwareConfig config);

        /// <summary>
        /// Returns a bool and gives back the existing handle through out.
        /// </summary>
        bool AcquireHardware(IHoldHardwareHandle newOwner, out HardwareHandle existingHandle);
        bool ReleaseHardwareHandle();
        bool ReleaseHardware();

        void CloseHardwareHandle();

        void SetHardwareHandle(HardwareHandle handle);
        void UpdateLink();
        bool CheckHardwareAuth();
    }
}
