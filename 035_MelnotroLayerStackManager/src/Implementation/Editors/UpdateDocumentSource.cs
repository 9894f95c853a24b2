// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Implementation.Editors
{
    /// <summary>
    /// Tells document loading whether data comes from a template or a user edit.
    /// </summary>
    public enum UpdateDocumentSource
    {
        LoadTemplate,
        UserEdit,
        // Data that changed outside the editor (the board the document belongs to).
        ExternalUpdate,
        // A preset (stack-up template) replaced the layers.
        PresetChange,
    }
}
