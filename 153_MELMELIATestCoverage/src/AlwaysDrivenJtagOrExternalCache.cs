/*
 * Memoizes, per profile and per net, whether the net is always driven by JTAG or external
 * hardware, computing each answer once through the net's AlwaysDrivenByJtagOrExternalHardware and
 * reusing it until Clear is called. Each profile listed at construction gets its own dictionary,
 * and a null profile uses a separate one.
 */
using System.Collections.Generic;
using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage
{
    /// <summary>
    /// Helps identify nets which are always driven by JTAG or external hardware, regardless of profile.
    /// </summary>
    internal class AlwaysDrivenJtagOrExternalCache
    {
        private readonly IQueryJtagProfile m_queryProfile;
        private readonly Dictionary<string, Dictionary<NCNetBase, bool>> m_cacheByProfile = new Dictionary<string, Dictionary<NCNetBase, bool>>();
        /// <summary>
        /// Dictionary keys cannot be null, so answers for a null profile are kept here rather than
        /// in m_cacheByProfile.
        /// </summary>
        private readonly Dictionary<NCNetBase, bool> m_nullProfileCache = new Dictionary<NCNetBase, bool>();

        public AlwaysDrivenJtagOrExternalCache(IQueryJtagProfile queryJtagProfile)
        {
            m_queryProfile = queryJtagProfile;

            // AllProfiles is read only here, so a profile added later has no dictionary.
            foreach (string profile in m_queryProfile.AllProfiles)
            {
                m_cacheByProfile[profile] = new Dictionary<NCNetBase, bool>();
            }
        }

        public bool Get(string profile, NCNetBase net)
        {
            if (profile == null)
            {
                return GetValueForDictionary(m_nullProfileCache, net, profile);
            }
            // Throws KeyNotFoundException for a non-null profile that was not in AllProfiles at
            // construction.
            return GetValueForDictionary(m_cacheByProfile[profile], net, profile);
        }

        private bool GetValueForDictionary(Dictionary<NCNetBase, bool> dict, NCNetBase net, string profile)
        {
            if (dict.TryGetValue(net, out bool result))
            {
                return result;
            }

            bool alwaysDrivenByJtagOrExternalHardware = net.AlwaysDrivenByJtagOrExternalHardware(m_queryProfile, profile);
            dict.Add(net, alwaysDrivenByJtagOrExternalHardware);
            return alwaysDrivenByJtagOrExternalHardware;
        }

        public void Clear()
        {
            // Empties the per-profile dictionaries but keeps them, so every profile known at
            // construction stays usable after clearing.
            foreach (var dictForProfile in m_cacheByProfile.Values)
            {
                dictForProfile.Clear();
            }

            m_nullProfileCache.Clear();
        }
    }
}
