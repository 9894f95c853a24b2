/*
 * Exposes a read-only, COM-visible sequence of comment threads through a count and a by-index
 * getter.
 */
using System.Runtime.InteropServices;

namespace Rt_Comments.Interfaces
{

[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("BB6FA3C6-B562-4DCF-A47C-FB454E6D1AA1")]
    public interface ICommentThreadList
    {
        int GetCount();

        ICommentThread GetThread(int argIndex);
    }
}
