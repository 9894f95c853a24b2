/*
 * Options-form data manager for component type settings, defining only a section-name constant;
 * its constructor adds nothing to the base.
 */
using Melnotro.Edp.ComponentSearch.Plugin.Settings;

namespace Melnotro.Edp.ComponentSearch.Plugin.Settings
{
    public class ComponentTypesSettingsFormDataManager : DXP.OptionsFormDataManager
    {
        private const string SectionNameComponentTypes = "Component Types";

        public ComponentTypesSettingsFormDataManager()
        {

        }
    }
}
