/*
 * Imports a stack-up within the given data transaction context.
 */
namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupImporter
    {
        void ImportStackup(IStackupDataTransactionContext stackupDataTransactionContext);
    }
}
