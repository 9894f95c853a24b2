/*
 * Delegate that looks up check allowance info by BOM check id.
 */
namespace Melnotro.ActiveBOM.Server.ViewModels.Checking
{
    public delegate CheckAllowanceInfo GetBomCheckAllowanceDelegate(string bomCheckId);
}
