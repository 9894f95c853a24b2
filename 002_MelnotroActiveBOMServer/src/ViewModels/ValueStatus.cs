/*
 * Value status ordered from Critical through Attention and Neutral to Good.
 */
namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public enum ValueStatus
    {
        Critical,
        Attention,
        Neutral,
        Good,
    }
}
