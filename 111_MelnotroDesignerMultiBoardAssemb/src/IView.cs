/*
 * A view that can reload its contents and release what it holds.
 */
namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IView
        {
        void Reload();
        void Release();
        }
    }
