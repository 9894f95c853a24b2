/*
 * Declares an IUnknown-based COM interface whose single member is a parameterless DoNotUse slot
 * placeholder.
 */
using System.Runtime.InteropServices;

namespace ConfigurationManagementInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IConsiderInterfaceFunctor
    {
        void DoNotUse_Passed_0();
    }
}
