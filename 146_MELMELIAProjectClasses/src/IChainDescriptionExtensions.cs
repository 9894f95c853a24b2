/*
 * Two extension queries on a chain description. One asks whether running the test reset would
 * execute an XJEase step, either directly or through the subchain resets of the profile named in
 * the reset sequence. The other looks up a profile by name and falls back to the default profile.
 */
using System.Linq;
using MELMELIA.PinMap;

namespace MELMELIA.ProjectClasses
{
    public static class IChainDescriptionExtensions
    {
        public static bool ResetRunsXJEase(this IChainDescription chainDesc)
        {
            if (chainDesc.PinMapping.TrstContainsXJEaseStep())
            {
                return true;
            }

            PinMap.Sequences.SequenceCollection sequences = chainDesc.PinMapping.Sequences;

            PinMap.Sequences.Sequence trstSequence = sequences.TrstSequence;
            if (trstSequence == null)
            {
                return false;
            }

            // Only the first profile step of the reset sequence is considered; any later profile
            // steps are ignored.
            PinMap.Sequences.SequenceProfile profileStep = trstSequence.OfType<PinMap.Sequences.SequenceProfile>().FirstOrDefault();
            if (profileStep == null)
            {
                return false;
            }

            Profile sequenceProfile = chainDesc.Profiles.FirstOrDefault(p => p.Name == profileStep.Profile);
            if (sequenceProfile == null)
            {
                return false;
            }

            // True if any subchain of that profile has a registered reset sequence containing an
            // XJEase step; subchains with no entry in SubchainResets count as false.
            return sequenceProfile.Subchains.Any(
                s => sequences.SubchainResets.TryGetValue(s.Name, out PinMap.Sequences.Sequence seq) ? seq.ContainsXJEaseStep : false);
        }

        public static Profile FindProfileOrDefault(this IChainDescription chainDesc, string profileName)
        {
            // A null profile list and an unmatched name both fall back to DefaultProfile.
            Profile profile = chainDesc.Profiles?.FirstOrDefault(p => p.Name == profileName);
            if (profile == null)
            {
                profile = chainDesc.DefaultProfile;
            }

            return profile;
        }
    }
}
