/*
 * Exposes the factory to COM callers as a plain object, through a class with no class interface.
 */
using System.Runtime.InteropServices;

namespace Melnotro.ClientWebSocketWrapper
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Entry
    {
        public object GetFactory()
        {
            return new ClientWebSocketFactory();
        }
    }
}
