/*
 * Panel modes. ComponentsTab shares Normal's value, so the two compare equal.
 */
namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public enum ComponentsPanelMode
    {
        Normal,
        Replace,
        ManagedSearch,
        ReplaceGenericComponent,
        ServerModelsSearch,
        SimModelsSearch,
        ComponentsTab = Normal
    }
}
