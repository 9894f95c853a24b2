/*
 * Panel view that exposes its identifier and visibility, with Release to free it.
 */
namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IMultiBoardAssemblyPanelView
        {
        string PanelId { get; }

        bool Visible { get; }

        void Release();
        }
    }
