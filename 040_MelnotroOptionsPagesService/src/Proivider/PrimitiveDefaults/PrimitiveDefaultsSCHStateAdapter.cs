/*
 * Links the schematic preferences' library-override flags for Designator and Comment to the
 * OverrideLibraryPrimitive property on each primitive's view model. The preference object is
 * fetched once, on first use by a getter or setter, and then cached.
 */
using System.Collections.Generic;

using RT_ClientServerInterface;
using Rt_Schematic;

using ISch_ServerInterface = Rt_Schematic.ISch_ServerInterface;
using PrimitiveDefaultsStateDescription = Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults.PrimitiveDefaultsStateAdapter<Rt_Schematic.ISch_ServerInterface>.PrimitiveDefaultsStateDescription;

namespace Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults
{
    public class PrimitiveDefaultsSCHStateAdapter : PrimitiveDefaultsStateAdapter<ISch_ServerInterface>
    {
        private ISch_Preferences preferences;

        public PrimitiveDefaultsSCHStateAdapter(string serverName) : base(serverName) { }

        /// <summary>
        /// The base constructor runs GetStateDescriptions, but the lambdas reach this property only
        /// when SetInitialState or ApplyChanges invoke them.
        /// </summary>
        private ISch_Preferences Preferences => preferences ?? (preferences = ServerModule.GetState_SchPreferences());

        protected override IEnumerable<PrimitiveDefaultsStateDescription> GetStateDescriptions()
        {
            yield return new PrimitiveDefaultsStateDescription("Designator", "OverrideLibraryPrimitive",
                () => Preferences.Get_DefaultPrimOverridesLibraryDesignator(),
                val => Preferences.Set_DefaultPrimOverridesLibraryDesignator((bool)val));
            yield return new PrimitiveDefaultsStateDescription("Comment", "OverrideLibraryPrimitive",
                () => Preferences.Get_DefaultPrimOverridesLibraryComment(),
                val => Preferences.Set_DefaultPrimOverridesLibraryComment((bool)val));
        }
    }
}
