namespace Melnotro.PCBLIB.DocumentViews.Helpers
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    using RT_ClientServerInterface;

    using PCBViewNotificationsInterface;

    public static class DxpNotificationExtension
    {
        const string UnknowSubType = "Sub-type of INotification is not identified for: ";

        static readonly Type notificationType = typeof(INotification);

        /// <summary>
        /// Built once, from the assembly of INotification joined with that of the view notification
        /// interface; Union drops a type found in both.
        /// </summary>
        static readonly Type[] dxpNotificationTypes
            = CollectSubTypes<INotification>()
                .Union(CollectSubTypes<INotification>(typeof(IViewNotification_NoParameter).Assembly))
                .ToArray();

        /// <summary>
        /// Tests if a notification is an instance of a given sub-type of INotification.
        /// </summary>
        /// <param name="notification">instance of INotification</param>
        /// <param name="targetType">type of possible sub-type of INotification.</param>
        /// <returns>True if notification is an instance of targetType and targetType is not INotification itself.</returns>
        public static bool IsInstanceOfType<T>(this T notification, Type targetType)
            where T: class, INotification
            => notification != null
                && targetType != null
                && targetType != notificationType
                && targetType.IsInstanceOfType(notification);

        /// <summary>
        /// Collects sub-types of INotificaton and generates a text from their simple names.
        /// </summary>
        /// <param name="notification">instance of INotification</param>
        /// <returns>the text made from sub-type simple names in notification system.</returns>
        public static string SubTypeNames<T>(this T notification)
            where T: class, INotification
        {
            if (notification == null)
                return UnknowSubType + typeof(T);
            var sb = new StringBuilder(40);
            foreach (var t in dxpNotificationTypes)
                if (notification.IsInstanceOfType(t)) sb.Append(',').Append(t.Name);
            return sb.Length > 0 ? sb.ToString(1, sb.Length - 1) : UnknowSubType + notification.GetType().Name;
        }

        /// <summary>
        /// Collects all sub-types of given type
        /// </summary>
        /// <param name="asm">Where all types are. By default, the host is where INotification is.</param>
        /// <typeparam name="T">target type</typeparam>
        /// <returns>Types are sub-types of given type, including the type itself.</returns>
        public static Type[] CollectSubTypes<T>(Assembly asm = null)
            where T : class
            => CollectSubTypes<T>(null, asm);

        /// <summary>
        /// Collects all sub-types of given object's type or given type.
        /// </summary>
        /// <param name="object">object instance of target type</param>
        /// <param name="asm">Where all types are. By default, the host is where INotification is.</param>
        /// <typeparam name="T">type of object</typeparam>
        /// <returns>Types are sub-types of given type, including the type itself.</returns>
        public static Type[] CollectSubTypes<T>(this T @object, Assembly asm = null)
            where T: class
        {
            // The object's runtime type wins over T; with a null object T is used. Types that
            // cannot be loaded make GetTypes throw.
            Type type = (@object?.GetType()) ?? typeof(T);
            Assembly assembly = asm ?? type.Assembly;
            return assembly.GetTypes().Where(t => type.IsAssignableFrom(t)).ToArray();
        }
    }
}
