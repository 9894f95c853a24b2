namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Internal layer editor of the document.
    /// </summary>
    public interface ILayerEditorInternal : ILayerEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
    }
}
