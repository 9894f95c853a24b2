using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// A notification of a type (NotificationType or an interface GUID) with a code and data.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class BaseNotification : ITypedNotification
    {
        private readonly string type;
        private readonly int code;
        private readonly object data;

        public BaseNotification(string argType, int argCode, object argData)
        {
            type = argType;
            code = argCode;
            data = argData;
        }

        public int GetNotificationCode()
        {
            return code;
        }

        /// <summary>The same code, by the name the EDP notifications use.</summary>
        public int GetCode()
        {
            return code;
        }

        public object GetNotificationData()
        {
            return data;
        }

        public string GetNotificationType()
        {
            return type;
        }
    }

    /// <summary>
    /// A document event (codes in NotificationCode.DocumentNotificationCode) about a document or,
    /// without one, a file.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DocumentNotification : BaseNotification, IDocumentNotification
    {
        private readonly IServerDocument serverDocument;
        private readonly string fileName;

        public DocumentNotification(int argCode, IServerDocument argServerDocument) : this(argCode, argServerDocument, null)
        {
        }

        /// <summary>
        /// argFileName is the name the event is about (the old name on a rename); without it the
        /// document's own file name is reported.
        /// </summary>
        public DocumentNotification(int argCode, IServerDocument argServerDocument, string argFileName)
            : base(NotificationType.DocumentNotification, argCode, argServerDocument)
        {
            serverDocument = argServerDocument;
            fileName = argFileName;
        }

        public DocumentNotification(int argCode, string argFileName) : this(argCode, null, argFileName)
        {
        }

        public int GetCode()
        {
            return GetNotificationCode();
        }

        public string GetFileName()
        {
            return fileName ?? serverDocument?.GetFileName();
        }

        public IServerDocument GetServerDocument()
        {
            return serverDocument;
        }
    }

    /// <summary>
    /// A drag-drop event about the object dragged (codes in NotificationCode.DragDropNotificationCode).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DragDropNotification : BaseNotification, RT_DragDrop.IDragDropNotification
    {
        public enum TypeOfNotification
        {
            /// <summary>The drag has ended: dropped, or left the target.</summary>
            DragDropStateChanged = NotificationCode.DragDropNotificationCode.DragDropFinished,
        }

        private readonly RT_DragDrop.IDragDropObject dragDropObject;

        public DragDropNotification(TypeOfNotification argType, RT_DragDrop.IDragDropObject argDragDropObject)
            : base(NotificationType.DragDropNotification, (int)argType, argDragDropObject)
        {
            dragDropObject = argDragDropObject;
        }

        public RT_DragDrop.IDragDropObject GetDragDropObject()
        {
            return dragDropObject;
        }
    }

    /// <summary>
    /// A view event (codes in NotificationCode.ViewNotificationCode).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ViewNotification : BaseNotification, IViewNotification
    {
        public ViewNotification(int argCode) : base(NotificationType.ViewNotification, argCode, null)
        {
        }

        public int GetCode()
        {
            return GetNotificationCode();
        }
    }

    /// <summary>
    /// A system event (codes in NotificationCode.SystemNotificationCode).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SystemNotification : BaseNotification, ISystemNotification
    {
        // Names the callers use for these codes.
        public const int SERVER_CONNECTED = NotificationCode.SystemNotificationCode.DXPServerConnected;
        public const int SERVER_DISCONNECTED = NotificationCode.SystemNotificationCode.DXPServerDisconnected;

        public SystemNotification(int argCode) : base(NotificationType.SystemNotification, argCode, null)
        {
        }

        public int GetCode()
        {
            return GetNotificationCode();
        }
    }

    /// <summary>
    /// Passes the notifications of type T that pass its filter (type, code, server, parameters)
    /// to a callback. The filter is built by the With methods before RegisterHandler hands the
    /// handler to the client.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FilteredNotificationHandler<T> : IFilteredNotificationHandler where T : class
    {
        private readonly NotificationHandlerCallback<T> handler;
        private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
        private IServerModule server;
        private string type;
        private int? code;
        private bool registered;

        public FilteredNotificationHandler(NotificationHandlerCallback<T> handler)
        {
            this.handler = handler;
        }

        /// <summary>
        /// The filter in the host's parameter form, e.g. "Type=melnotro.dxp.document|Code=11".
        /// </summary>
        public string Filter
        {
            get
            {
                var result = string.Empty;
                if (type != null)
                {
                    Utils.SetParamterValue(ref result, "Type", type);
                }
                if (code.HasValue)
                {
                    Utils.SetParamterValue(ref result, "Code", code.Value.ToString());
                }
                if (server != null)
                {
                    Utils.SetParamterValue(ref result, "Server", server.GetModuleName());
                }
                foreach (var parameter in parameters)
                {
                    Utils.SetParamterValue(ref result, parameter.Key, parameter.Value);
                }
                return result;
            }
        }

        public IFilteredNotificationHandler WithServer(IServerModule server)
        {
            this.server = server;
            return this;
        }

        public IFilteredNotificationHandler WithParameter(string parameterName, string parameterValue)
        {
            parameters.Add(new KeyValuePair<string, string>(parameterName, parameterValue));
            return this;
        }

        public IFilteredNotificationHandler WithType(string type)
        {
            this.type = type;
            return this;
        }

        public IFilteredNotificationHandler WithCode(int codes)
        {
            code = codes;
            return this;
        }

        public void RegisterHandler()
        {
            if (registered || GlobalVars.Client == null)
            {
                return;
            }
            GlobalVars.Client.RegisterNotificationHandler(this);
            registered = true;
        }

        public void UnregisterHandler()
        {
            if (!registered)
            {
                return;
            }
            GlobalVars.Client?.UnregisterNotificationHandler(this);
            registered = false;
        }

        /// <summary>
        /// Type and code are checked here; the server and parameter parts of the filter are the
        /// client's to apply when it routes notifications.
        /// </summary>
        public void HandleNotification(INotification argNotification)
        {
            var notification = argNotification as T;
            if (notification == null)
            {
                return;
            }

            var typed = argNotification as ITypedNotification;
            if (type != null && (typed == null || !string.Equals(typed.GetNotificationType(), type, StringComparison.Ordinal)))
            {
                return;
            }

            int? notificationCode;
            if (code.HasValue && (!TryGetCode(argNotification, out notificationCode) || notificationCode != code))
            {
                return;
            }

            handler(notification);
        }

        public void Dispose()
        {
            UnregisterHandler();
        }

        private static bool TryGetCode(INotification argNotification, out int? argCode)
        {
            argCode = null;
            if (argNotification is ITypedNotification typed)
            {
                argCode = typed.GetNotificationCode();
            }
            else if (argNotification is IDocumentNotification document)
            {
                argCode = document.GetCode();
            }
            else if (argNotification is ISystemNotification system)
            {
                argCode = system.GetCode();
            }
            else if (argNotification is IViewNotification view)
            {
                argCode = view.GetCode();
            }
            return argCode.HasValue;
        }
    }
}
