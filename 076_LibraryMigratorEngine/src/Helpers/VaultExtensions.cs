/*
 * Keeps a shared flag set built from zero, and a helper that completes a TaskCompletionSource by
 * casting an untyped result to its type.
 */
using System.Threading.Tasks;
using LibraryMigrator.Contracts;
using Rt_EDMS;

namespace LibraryMigrator.Engine.Helpers
{
    public static partial class VaultExtensions
    {
        private static readonly TEDMS_VaultFlags EmptyRequestFlagSet = new TEDMS_VaultFlags(0);

        private static void SetResult<TResult>(this TaskCompletionSource<TResult> tcs, object result)
        {
            tcs.TrySetResult((TResult)result);
        }
    }
}
