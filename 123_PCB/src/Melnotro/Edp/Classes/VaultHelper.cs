/*
 * Finds the connection to the content vault and wraps vault calls that take request flags and
 * callbacks. GetCloudVaultConnectionResult checks in turn for a portal, a login, a session handle
 * and an installed vault with the content GUID. It returns the first failing status, or the vault
 * with Connected or PortalUnavailable. VaultConnectionResult carries that status and vault.
 * IsContentVault matches a vault by service URL when one is known and by GUID otherwise.
 */
using Melnotro.Dxp.Classes;
using Rt_EDMS;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Melnotro.Edp.Classes
{
    public struct VaultConnectionResult
    {
        public IEDMS_Vault Vault { get; private set; }
        public CloundVaultConnectionStatus Status { get; private set; }
        /// <summary>
        /// Only Connected counts, so a PortalUnavailable result carries a vault yet reports not
        /// connected.
        /// </summary>
        public bool IsConnected => Status == CloundVaultConnectionStatus.Connected;

        public VaultConnectionResult(CloundVaultConnectionStatus status, IEDMS_Vault vault)
            : this()
        {
            Status = status;
            Vault = vault;
        }

        /// <summary>
        /// Status-only results leave Vault null; these are the failure statuses before a vault was
        /// found.
        /// </summary>
        public VaultConnectionResult(CloundVaultConnectionStatus status)
            : this(status, null)
        { }
    }

    public static partial class VaultExtensions
    {
        /// <summary>
        /// Matched with ordinal equality in GetCloudVaultConnectionResult and in the GUID fallback
        /// of IsContentVault, so an installed vault's GUID must match this exact casing there.
        /// </summary>
        public const string ContentVaultGuid = "B7D15EC3-160A-466F-A46C-7801FE6295A7";

        private static readonly TEDMS_VaultFlags RequestFlagSet
            = TEDMS_VaultFlags.cwcLogin
                | TEDMS_VaultFlags.cwcSkipRefreshLogin;

        /// <summary>
        /// Both Request overloads pass this set, which adds cwcSynchronous to the login flags,
        /// together with a null callback and context, so the function's own return value is the
        /// result.
        /// </summary>
        private static readonly TEDMS_VaultFlags SyncRequestFlagSet
            = RequestFlagSet
                | TEDMS_VaultFlags.cwcSynchronous;

        private static readonly TEDMS_GetOptions OptionSet
            = TEDMS_GetOptions.cwcgo_Refresh
                | TEDMS_GetOptions.cwcgo_SkipUnknownLogin;

        /// <summary>
        /// Attempts to set the given result as the Result for the <see cref="TaskCompletionSource&lt;TResult&gt;"/>.
        /// </summary>
        private static void SetResult<TResult>(this TaskCompletionSource<TResult> tcs, object result)
            => tcs.TrySetResult((TResult)result);

        public static TResult Request<TResult>(this IEDMS_Vault vault, Func<TEDMS_VaultFlags, IEDM_AsyncCallback, IEDM_AsyncContext, TResult> function)
            => function(SyncRequestFlagSet, null, null);

        public static TResult Request<TResult, TParameter>(this IEDMS_Vault vault, Func<TParameter, TEDMS_VaultFlags, IEDM_AsyncCallback, IEDM_AsyncContext, TResult> function, TParameter parameter)
            => function(parameter, SyncRequestFlagSet, null, null);

        /// <summary>
        /// The offset is set before the page size and defaults to 0; the same options object is
        /// returned so calls can be chained.
        /// </summary>
        public static IEDM_RawSearchOptions SetLimits(this IEDM_RawSearchOptions options, int pageSize, int offset = 0)
        {
            options.SetOffset(offset);
            options.SetPageSize(pageSize);
            return options;
        }

        public static VaultConnectionResult GetCloudVaultConnectionResult()
        {
            var portal = DXP.GlobalVars.Client.GetDXPMelnotroPortal();
            if (portal == null)
                return new VaultConnectionResult(CloundVaultConnectionStatus.PortalNotAdded);

            if (!portal.LoggedIn())
                return new VaultConnectionResult(CloundVaultConnectionStatus.NotLoggedIn);

            if (string.IsNullOrWhiteSpace(portal.PortalSessionHandle()))
                return new VaultConnectionResult(CloundVaultConnectionStatus.SessionNotFound);

            var vaultManager = EDP.Utils.GetVaultManager();
            // SingleOrDefault yields null when no installed vault has the content GUID, which
            // becomes VaultNotFound, and throws if more than one has it.
            var vault = vaultManager.GetInstalledVaultCount()
                .GetEnumerable(vaultManager.GetInstalledVault)
                .SingleOrDefault(v => v.GetVaultGUID() == ContentVaultGuid);

            if (vault == null)
                return new VaultConnectionResult(CloundVaultConnectionStatus.VaultNotFound);

            return new VaultConnectionResult(vault.GetEnabled()
                ? CloundVaultConnectionStatus.Connected
                : CloundVaultConnectionStatus.PortalUnavailable,
                vault);
        }

        public static string GetContentVaultUrl()
        {
            var client = DXP.GlobalVars.Client;
            if (client != null)
            {
                // The SOAP suffix is stripped from the portal's service URL; when the portal or
                // its URL is missing, the ContentVault value under URLs in the product info is
                // used. Without a client, the result is null.
                return client.GetDXPMelnotroPortal()?.GetContentVaultServiceUrl()?.Replace("/?cls=soap", string.Empty)
                    ?? client.ProductInfo().GetValue("URLs", "ContentVault");
            }

            return null;
        }

        public static bool IsContentVault(this IEDMS_Vault vault)
        {
            string url = GetContentVaultUrl();
            // The URL comparison ignores case, but the GUID fallback below is case-sensitive.
            if (!string.IsNullOrWhiteSpace(url))
                return string.Equals(vault.GetServiceURL(), url, StringComparison.OrdinalIgnoreCase);

            return vault.GetVaultGUID() == ContentVaultGuid;
        }
    }
}
