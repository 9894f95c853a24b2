/*
 * Resolves an instance of a type, optionally by contract name.
 */
namespace MultiBoardAssembly.DocumentPanel.Services
{
    public interface IComponentCompositionService
    {
        T Resolve<T>();

        T Resolve<T>(string contractName);
    }
}
