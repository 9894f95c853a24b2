// Host API (Rt_EDMS) types the search parts call, declared from their call sites.
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Rt_EDMS
{
    /// <summary>
    /// Where the vault file cache keeps the files of an item revision.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_CachedFilesPathResult
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFilePath();
    }

    public static class AsyncResultExtensions
    {
        /// <summary>
        /// Completes (on a pool thread) when the host reports the request done, with its output.
        /// </summary>
        public static Task<IEDM_Result> ValueAsync(this IEDM_AsyncResult result)
        {
            if (result == null || result.IsDone())
            {
                return Task.FromResult(result?.GetOutput());
            }

            return Task.Run(() =>
            {
                while (!result.WaitUntilDone(1))
                {
                }

                return result.GetOutput();
            });
        }
    }
}
