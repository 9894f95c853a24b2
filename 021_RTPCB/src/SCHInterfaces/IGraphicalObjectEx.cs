/*
 * Declares a separate COM interface that holds only a placement start time, read and written as a
 * double through one getter and one setter.
 */
namespace SCHInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true), Guid("3EF9149D-3240-4D98-B36A-9F2352348129"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGraphicalObjectEx
    {
        double GetState_PlacementStartTime();
        void SetState_PlacementStartTime(double argValue);
    }
}
