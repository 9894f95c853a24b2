/*
 * View notification sent when a drawing primitive changes, carrying code 1 and no data.
 * SelectionChangedMessage shares its notification type but uses code 0.
 */
using Rt_SystemDesign;

#pragma warning disable 1591

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties
{
    public class DrawingPrimitiveChangedMessage : PropertiesMessageBase, IDrawingPrimitiveChangedMessage
    {
        public DrawingPrimitiveChangedMessage()
        {            
        }
        public DrawingPrimitiveChangedMessage(object sender) : base(sender)
        {
        }

        public int GetNotificationCode()
        {
            return 1;
        }

        public object GetNotificationData()
        {
            return null;
        }

        public string GetNotificationType()
        {
            return "melnotro.dxp.view";
        }

        /// <summary>
        /// The explicit IViewNotification.GetCode returns the same value as GetNotificationCode, so
        /// both interfaces report code 1.
        /// </summary>
        int RT_ClientServerInterface.IViewNotification.GetCode()
        {
            return this.GetNotificationCode();
        }
    }
}
