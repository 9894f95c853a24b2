/*
 * Declares the COM interface for the polar-grid angle, radius, rotation, availability flag and
 * grid name.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [Guid("D6610A18-A8D6-4486-9BB9-F50AD6D40D04")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PolarGridCoordinates
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolarCoordAvailable();
        double GetState_PolarCoordAngle();
        void SetState_PolarCoordAngle([In] double argValue);
        int GetState_PolarCoordRadius();
        void SetState_PolarCoordRadius([In] int argValue);
        double GetState_PolarCoordRotation();
        void SetState_PolarCoordRotation([In] double argValue);
        /// <summary>
        /// With no MarshalAs attribute, this string return uses the default COM mapping, a BSTR.
        /// </summary>
        string GetState_PolarGridName();
    }
}
