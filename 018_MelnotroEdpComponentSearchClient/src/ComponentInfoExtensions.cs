/*
 * Builds a component's identity key by joining two strings: category plus item GUID for managed
 * components, and source path plus name otherwise.
 */
using Melnotro.Edp.ComponentSearch.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    public static class ComponentInfoExtensions
    {
        public static string GetUniqueId(this IComponentInfo info)
        {
            return info.IsManaged ? info.Category + info.ItemGuid : info.SourcePath + info.Name;
        }
    }
}
