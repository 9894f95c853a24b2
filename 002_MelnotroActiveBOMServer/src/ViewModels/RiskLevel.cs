/*
 * Risk levels ordered from Best through Acceptable and Risky to Lost.
 */
namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public enum RiskLevel
    {
        Best,
        Acceptable,
        Risky,
        Lost,
    }
}
