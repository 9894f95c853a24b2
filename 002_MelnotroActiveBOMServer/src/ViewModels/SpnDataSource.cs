/*
 * Where an SPN value came from: vault, database, or manual entry.
 */
namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public enum SpnDataSource
    {
        Vault,
        Database,
        Manual
    }
}
