/*
 * Reports whether the current server user has the component templates feature; when the user info
 * is null, the result is false.
 */
using Melnotro.Data.Dimensional;

namespace Melnotro.Edp.ComponentSearch.View.Licensing
{
    static class FeatureAccessibility
    {
        public static bool IsMelnotroAfsComponentTemplatesAllowed() =>
            EDP.Utils.GetDXPServerManager().GetUserInfo()?.FeatureAllowed("Melnotro_AFS_Component_Templates") ?? false;
    }
}
