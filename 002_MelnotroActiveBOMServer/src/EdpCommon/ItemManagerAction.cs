/*
 * Item manager choices: update to the latest revision or choose manually.
 */
namespace Melnotro.ActiveBOM.Server.EdpCommon
{
    public enum ItemManagerAction
    {
        UpdateToLatestRevision,
        ChooseManually
    }
}
