/*
 * COM interface that gets or sets an options object's ID and moves its settings to and from
 * parameter text in current, Version4 and Version3 forms. The Import methods also take a TUnit
 * display unit with the text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
  [Guid("63AC13A7-2C5C-4081-9588-DAA0C98135F5")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IPCB_AbstractOptions
  {
    TOptionsObjectId GetState_ObjectID();
    void SetState_ObjectID(TOptionsObjectId argOId);
    void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    /// <summary>
    /// The marshaler passes the StringBuilder as a UTF-16 buffer of its Capacity and copies the
    /// text back afterward, so the caller must size it before calling any Export method.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    IntPtr I_ObjectAddress();
  }
}
