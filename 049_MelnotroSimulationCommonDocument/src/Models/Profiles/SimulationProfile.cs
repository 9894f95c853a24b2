/*
 * Wraps a profile object from the simulation library and reads its id, name and configuration text
 * through it. Each getter yields null when the wrapped profile is null, and setting Config then
 * does nothing.
 */
using Rt_AdvSim;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Profiles
{
    public class SimulationProfile
    {
        public SimulationProfile(ISimProfile profile)
        {
            Profile = profile;
        }

        public ISimProfile Profile { get; }

        public string Id => Profile?.GetProfileId();

        public string Name => Profile?.GetProfileName();

        public string Config
        {
            get => Profile?.GetConfigParameters();
            set => Profile?.SetConfigParameters(value);
        }

        /// <summary>
        /// Returns the name, so the profile shows by its name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
