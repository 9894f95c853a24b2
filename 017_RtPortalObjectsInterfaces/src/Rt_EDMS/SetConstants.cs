// Host set constants of Rt_EDMS that the parts combine with '|', as callers write them.
namespace Rt_EDMS
{
    public partial struct TEDMS_VaultFlags
    {
        public static readonly TEDMS_VaultFlags cwcLogin = new TEDMS_VaultFlags(TEDMS_VaultFlag.cwcLogin);
        public static readonly TEDMS_VaultFlags cwcSkipRefreshLogin = new TEDMS_VaultFlags(TEDMS_VaultFlag.cwcSkipRefreshLogin);
        public static readonly TEDMS_VaultFlags cwcSynchronous = new TEDMS_VaultFlags(TEDMS_VaultFlag.cwcSynchronous);

        /// <summary>
        /// Set union.
        /// </summary>
        public static TEDMS_VaultFlags operator |(TEDMS_VaultFlags left, TEDMS_VaultFlags right)
        {
            var result = new TEDMS_VaultFlags(left.GetValues());
            foreach (var value in right.GetValues())
                result.Set(value);
            return result;
        }
    }

    public partial struct TEDMS_GetOptions
    {
        public static readonly TEDMS_GetOptions cwcgo_Refresh = new TEDMS_GetOptions(TEDMS_GetOption.cwcgo_Refresh);
        public static readonly TEDMS_GetOptions cwcgo_SkipUnknownLogin = new TEDMS_GetOptions(TEDMS_GetOption.cwcgo_SkipUnknownLogin);

        /// <summary>
        /// Set union.
        /// </summary>
        public static TEDMS_GetOptions operator |(TEDMS_GetOptions left, TEDMS_GetOptions right)
        {
            var result = new TEDMS_GetOptions(left.GetValues());
            foreach (var value in right.GetValues())
                result.Set(value);
            return result;
        }
    }
}

namespace RT_EDMS_SERVER
{
    /// <summary>
    /// Outcome of a vault URL request.
    /// </summary>
    public enum IULB_URLResultStatus
    {
        STATUS_OK,
        STATUS_ERROR,
    }
}
