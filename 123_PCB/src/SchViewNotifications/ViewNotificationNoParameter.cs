/*
 * Wraps a view notification code as a notification that carries no parameter.
 */
namespace SchViewNotifications
{
    public class ViewNotificationNoParameter : DXP.ViewNotification, IViewNotification_NoParameter
    {
        public ViewNotificationNoParameter(int argCode)
            : base(argCode)
        {
        }
    }
}
