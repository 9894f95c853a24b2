namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Internal impedance profile editor of the document.
    /// </summary>
    public interface IImpedanceProfileEditorInternal : IImpedanceProfileEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
    }
}
