/*
 * Empty observable base for per-document view settings that adds nothing to ObservableObject.
 */
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.UI.Settings
{
    public class DocumentViewSettingsBase : ObservableObject
    {
    }
}
