using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{
    /// <summary>The types of a library, as the scripting objects hand them out (no member is called).</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibTypeMetadataProvider : IXLibObject
    {
    }
}
