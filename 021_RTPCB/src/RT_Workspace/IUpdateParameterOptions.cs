/*
 * COM interface holding the settings for a parameter update: add and remove choices, a string list
 * of parameters to update, and several one-byte boolean flags, each behind a getter and setter
 * pair. IsParameterExist and SetState_Default are the only methods that are neither getter nor
 * setter, and SetState_Default takes no argument.
 */
namespace RT_Workspace
{
  using RT_CommonInterfaces;
  using System;
  using System.Runtime.InteropServices;

  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("FF372AF1-3849-4280-BF87-CA0DAD53813D")]
  public interface IUpdateParameterOptions
  {
     TAddRemoveParameterOption GetAddParameters();

    void SetAddParameters(TAddRemoveParameterOption argVal);
     TAddRemoveParameterOption GetRemoveParameters();

    void SetRemoveParameters(TAddRemoveParameterOption argVal);

    /// <summary>
    /// The parameter list is exchanged as an IStrings interface pointer rather than a string array.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
     IStrings GetUpdateParameters();

    void SetUpdateParameters([MarshalAs(UnmanagedType.Interface)] IStrings argVal);

    [return: MarshalAs(UnmanagedType.I1)]
     bool GetPreserveParameterLocations();

    void SetPreserveParameterLocations([MarshalAs(UnmanagedType.I1)] bool argVal);

    [return: MarshalAs(UnmanagedType.I1)]
     bool GetPreserveParameterVisibility();

    void SetPreserveParameterVisibility([MarshalAs(UnmanagedType.I1)] bool argVal);

    [return: MarshalAs(UnmanagedType.I1)]
     bool GetPreserveAllParameters();

    void SetPreserveAllParameters([MarshalAs(UnmanagedType.I1)] bool argVal);

    [return: MarshalAs(UnmanagedType.I1)]
     bool GetUpdateParameterMode();

    void SetUpdateParameterMode([MarshalAs(UnmanagedType.I1)] bool argVal);

    /// <summary>
    /// Sits between the mode flag and the preserve-virtual pair, so it occupies a slot in the
    /// middle of the getter/setter sequence and cannot be moved without breaking callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
     bool IsParameterExist([MarshalAs(UnmanagedType.BStr)] string argName);

    [return: MarshalAs(UnmanagedType.I1)]
     bool GetPreserveVirtualParameters();

    void SetPreserveVirtualParameters([MarshalAs(UnmanagedType.I1)] bool argVal);

    [return: MarshalAs(UnmanagedType.I1)]
     bool GetOverridePreserveParameters();

    void SetOverridePreserveParameters([MarshalAs(UnmanagedType.I1)] bool argVal);

    void SetState_Default();
  }
}
