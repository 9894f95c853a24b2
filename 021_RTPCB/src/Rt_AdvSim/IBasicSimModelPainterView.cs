/*
 * Lets a COM caller give a painter view a model path and toggle whether parameters are shown; the
 * flag travels as a one-byte boolean in both directions.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_AdvSim
{
    [Guid("949A9D68-DCE8-49B5-B39E-B96CAE3462CD"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBasicSimModelPainterView
    {
        void SetModelPath([In][MarshalAs(UnmanagedType.BStr)] string argModelPath);

        void SetShowParameters([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowParameters();
    }
}
