namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Internal layer stack editor of the document.
    /// </summary>
    public interface ILayerStackEditorInternal : ILayerStackEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
    }
}
