namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Internal stackup editor of the document.
    /// </summary>
    public interface IStackupEditorInternal : IStackupEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
    }
}
