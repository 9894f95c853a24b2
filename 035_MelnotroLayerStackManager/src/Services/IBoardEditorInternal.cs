namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Internal board editor of the document.
    /// </summary>
    public interface IBoardEditorInternal : IBoardEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
    }
}
