/*
 * Marks whether an update has begun or has ended.
 */
namespace Melnotro.ActiveBOM.Server.Common
{
    public enum UpdatingAction
    {
        Began,
        Ended
    }
}
