/*
 * Getter and setter pairs for three import settings: whether free 3D bodies are imported, whether
 * a component height limit is used, and that limit as an int. Both flags cross as one byte in each
 * direction.
 */
using System.Runtime.InteropServices;

namespace RT_MBA.GeneralConfiguration;

[Guid("50BE3FA2-E5DF-4E07-96AA-63EEB37726D6")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_PCBImportOptions
{
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ImportFree3DBodies();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ImportUseComponentHeightLimit();

    int GetState_ImportComponentHeightLimit();

    void SetState_ImportFree3DBodies([MarshalAs(UnmanagedType.I1)] bool argValue);

    void SetState_ImportUseComponentHeightLimit([MarshalAs(UnmanagedType.I1)] bool argValue);

    void SetState_ImportComponentHeightLimit(int argValue);
}
