/*
 * Declares two void callback signatures for notifications: one takes INotification, one any type
 * T.
 */
using RT_ClientServerInterface;

namespace DXP
{
    #region Delegates

    public delegate void NotificationHandlerCallback(INotification argNotification);
    public delegate void NotificationHandlerCallback<T>(T argNotification);

    #endregion

}
