/*
 * Kinds of search module, with None for no module.
 */
namespace Melnotro.Edp.Search.Common.View
{
    public enum SearchModuleType
    {
        None,
        ComponentSearch,
        PartSearch,
    }
}
