using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    /// <summary>
    /// The comment of a schematic component, a parameter shown as text.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Comment : ISch_Parameter
    {
    }
}
