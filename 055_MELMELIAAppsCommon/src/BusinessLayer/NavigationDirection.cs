/*
 * Directions as flags; BackAndForwards combines Forward and Backward, value 3.
 */
namespace MELMELIA.AppsCommon.BusinessLayer
{
    public enum NavigationDirection
    {
        None = 0,
        Forward = 1,
        Backward = 2,
        BackAndForwards = Forward | Backward,
    }
}
