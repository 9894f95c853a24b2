/*
 * Numbers five PCB view notifications consecutively from 0 to 4, each value distinct.
 */
namespace PCBNotifications
{
    public class Consts
    {
        public const int cPCBNotification_ViewCameraChanged = 0;
        public const int cPCBNotification_ViewCurrentLayerChanged = 1;
        public const int cPCBNotification_ViewSingleLayerModeChanged = 2;
        public const int cPCBNotification_ShowDifferenceOverlayChanged = 3;
        public const int cPCBNotification_ViewRebuilt = 4;
    }
}
