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
    }
}
