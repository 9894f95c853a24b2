/*
 * IsModified reports pending changes; Apply commits them to their target.
 */
namespace MultiBoardAssembly.DocumentPanel.Contracts
{
    public interface IEditableViewModel
    {
        bool IsModified { get; }
        void Apply();
    }
}
