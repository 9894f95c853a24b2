using Melnotro.Edp.Classes.Utils;
using System;
using System.Linq;
using System.Threading.Tasks;
using Rt_EDMS;

namespace Melnotro.Edp.Classes
{
    public static class ShareManagerExtensions
    {
        /// <summary>
        /// Asynchronously search users.
        /// </summary>
        /// <param name="shareManager">The share manager</param>
        /// <param name="query">Query that matches a user’s full name, email, or user ID.</param>
        /// <param name="searchInOrganization">Indicates that the search should be made with the user’s organization.</param>
        /// <param name="maximumCount">Maximum amount of users, per page, to return from the search</param>
        /// <returns></returns>
        public static Task<IEDM_Users2Result> SearchUsersAsync(this IEDM_ShareManager shareManager, string query, bool searchInOrganization, int maximumCount)
        {
            // Turns the callback-based API into a Task. The callback completes the task once; a
            // null result or a result of another type is passed to TrySetResult or fails the cast
            // inside the callback.
            var tcs = new TaskCompletionSource<IEDM_Users2Result>();
            try
            {
                var callback = new AsyncCallbackDxp(o => tcs.TrySetResult((IEDM_Users2Result) o));
                shareManager.SearchUsersAsync(query, searchInOrganization, maximumCount, callback, null);
            }
            catch (Exception e)
            {
                // Only exceptions thrown while starting the search fault the task; failures
                // reported later through the callback are not caught here.
                tcs.SetException(e);
            }
            return tcs.Task;
        }
    }
}
