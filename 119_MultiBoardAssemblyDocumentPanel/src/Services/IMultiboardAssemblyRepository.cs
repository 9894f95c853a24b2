/*
 * Reads and writes a single data object of type T.
 */
namespace MultiBoardAssembly.DocumentPanel.Services
{
    public interface IMultiboardAssemblyRepository<T>
    {
        T Read();
        void Write(T dataObject);
    }
}
