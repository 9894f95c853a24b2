using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes.Utils;
using RT_EDMS_SERVER;
using Rt_EDMS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Melnotro.Edp.Classes
{
    /// <summary>
    /// Download URLs the vault gave for image keys; Urls is empty unless Status is STATUS_OK.
    /// </summary>
    public class VaultUrlsResult
    {
        public IULB_URLResultStatus Status { get; private set; }
        public IEnumerable<string> Urls { get; private set; }

        public VaultUrlsResult(IULB_URLResult result)
        {
            var urls = result?.GetOutput()?.GetSuccess() == true ? result.GetURLs() : null;
            Status = urls != null ? IULB_URLResultStatus.STATUS_OK : IULB_URLResultStatus.STATUS_ERROR;
            Urls = urls == null ? new List<string>() : Enumerable.Range(0, urls.GetCount()).Select(urls.GetItem).ToList();
        }
    }

    public static partial class VaultExtensions
    {
        /// <summary>
        /// Starts the vault call with a callback and completes the task with the result the vault
        /// hands back.
        /// </summary>
        public static Task<TResult> RequestAsync<TResult, TParameter>(this IEDMS_Vault vault, Func<TParameter, TEDMS_VaultFlags, IEDM_AsyncCallback, IEDM_AsyncContext, TResult> function, TParameter parameter)
            where TResult : class, IEDM_AsyncResult
            => RequestAsync(callback => function(parameter, RequestFlagSet, callback, null));

        public static Task<TResult> RequestAsync<TResult, TParameter>(this IEDMS_Vault vault, Func<TParameter, TEDMS_GetOptions, TEDMS_VaultFlags, IEDM_AsyncCallback, IEDM_AsyncContext, TResult> function, TParameter parameter)
            where TResult : class, IEDM_AsyncResult
            => RequestAsync(callback => function(parameter, OptionSet, RequestFlagSet, callback, null));

        public static VaultUrlsResult ObtainDownloadUrls(this IEDMS_Vault vault, string imageKeys)
            => new VaultUrlsResult(vault.Request(vault.GetImageDownloadURLs, imageKeys));

        public static async Task<VaultUrlsResult> ObtainDownloadUrlsAsync(this IEDMS_Vault vault, string imageKeys)
            => new VaultUrlsResult(await vault.RequestAsync(vault.GetImageDownloadURLs, imageKeys));

        private static Task<TResult> RequestAsync<TResult>(Func<IEDM_AsyncCallback, TResult> request)
            where TResult : class, IEDM_AsyncResult
        {
            var tcs = new TaskCompletionSource<TResult>();
            try
            {
                var result = request(new AsyncCallbackDxp(tcs.SetResult));
                // No request or a result already done: no callback will come.
                if (result == null || result.IsDone())
                    tcs.TrySetResult(result);
            }
            catch (Exception e)
            {
                tcs.TrySetException(e);
            }
            return tcs.Task;
        }
    }
}
