/*
 * Declares a two-slot IUnknown-based COM interface with no Guid attribute, so the runtime
 * generates its interface ID.
 */
using System.Runtime.InteropServices;

namespace HeadsUpInterface
{
    [ComVisible(true)]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IProcessStatusNotification
    {
        void DoNotUse_AddListener_0();
        void DoNotUse_RemoveListener_1();
    }
}
