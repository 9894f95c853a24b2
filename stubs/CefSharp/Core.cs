// Stand-in for CefSharp: the browser contracts, handler interfaces, enums and event data the callers use.
using System;
using System.Collections.Generic;
using System.IO;

namespace CefSharp
{
    public enum CefReturnValue { Cancel, Continue, ContinueAsync }

    public enum CefErrorCode { None = 0, Failed = -2, Aborted = -3, InvalidUrl = -300 }

    public enum CefFocusSource { FocusSourceNavigation, FocusSourceSystem }

    public enum KeyType { RawKeyDown, KeyUp, Char }

    [Flags]
    public enum CefEventFlags { None = 0, ShiftDown = 2, ControlDown = 4, AltDown = 8 }

    public enum WindowOpenDisposition { Unknown, CurrentTab, SingletonTab, NewForegroundTab, NewBackgroundTab, NewPopup, NewWindow }

    /// <summary>How a navigation started; the low byte is the source, higher bits are qualifiers.</summary>
    [Flags]
    public enum TransitionType : uint { LinkClicked = 0, Explicit = 1, AutoSubFrame = 3, FormSubmit = 7, Reload = 8, SourceMask = 0xFF, ForwardBack = 0x01000000 }

    public enum CefMenuCommand { NotFound = -1, Back = 100, Forward = 101, Reload = 102, Copy = 111, SelectAll = 115, Print = 131, ViewSource = 132 }

    public enum MenuItemType { None, Command, Check, Radio, Separator, SubMenu }

    [Flags]
    public enum ContextMenuEditStateFlags { None = 0, CanUndo = 1, CanRedo = 2, CanCut = 4, CanCopy = 8, CanPaste = 16, CanDelete = 32, CanSelectAll = 64 }

    public interface IWebBrowser
    {
    }

    public interface IBrowser
    {
    }

    public interface IFrame
    {
        string Url { get; }
    }

    public interface IRequest
    {
        string Url { get; }
        TransitionType TransitionType { get; }
    }

    public interface IResponse
    {
        string MimeType { get; set; }
        string Charset { get; set; }
        int StatusCode { get; set; }
        string StatusText { get; set; }
    }

    public interface ICallback : IDisposable
    {
        void Continue();
        void Cancel();
    }

    public interface IPopupFeatures
    {
    }

    public interface IWindowInfo
    {
    }

    public interface IBrowserSettings
    {
    }

    public interface IContextMenuParams
    {
        string LinkUrl { get; }
        ContextMenuEditStateFlags EditStateFlags { get; }
    }

    public interface IMenuModel
    {
        int Count { get; }
        bool Clear();
        bool AddItem(CefMenuCommand commandId, string label);
        bool AddSeparator();
        MenuItemType GetTypeAt(int index);
        bool SetAccelerator(CefMenuCommand commandId, int keyCode, bool shiftPressed, bool ctrlPressed, bool altPressed);
    }

    public interface IFocusHandler
    {
        void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source);
        void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next);
    }

    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
        bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
        bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, Callbacks.IRunContextMenuCallback callback);
    }

    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
        void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
    }

    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);
    }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    public interface IResourceHandler : IDisposable
    {
        bool Open(IRequest request, out bool handleRequest, ICallback callback);
        void GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl);
        bool Skip(long bytesToSkip, out long bytesSkipped, Callback.IResourceSkipCallback callback);
        bool Read(Stream dataOut, out int bytesRead, Callback.IResourceReadCallback callback);
        void Cancel();
        bool ProcessRequest(IRequest request, ICallback callback);
        bool ReadResponse(Stream dataOut, out int bytesRead, ICallback callback);
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }
        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
        public bool IsStandard { get; set; } = true;
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public object Result { get; set; }

        public void DisposeCallbacks()
        {
        }
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(IFrame frame, CefErrorCode errorCode, string errorText, string failedUrl)
        {
            Frame = frame;
            ErrorCode = errorCode;
            ErrorText = errorText;
            FailedUrl = failedUrl;
        }

        public IFrame Frame { get; }
        public CefErrorCode ErrorCode { get; }
        public string ErrorText { get; }
        public string FailedUrl { get; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool canGoForward, bool canGoBack, bool isLoading)
        {
            CanGoForward = canGoForward;
            CanGoBack = canGoBack;
            IsLoading = isLoading;
        }

        public bool CanGoForward { get; }
        public bool CanGoBack { get; }
        public bool CanReload => !IsLoading;
        public bool IsLoading { get; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(string address)
        {
            Address = address;
        }

        public string Address { get; }
    }

    public class TitleChangedEventArgs : EventArgs
    {
        public TitleChangedEventArgs(string title)
        {
            Title = title;
        }

        public string Title { get; }
    }

    public interface IJavascriptObjectRepository
    {
        event EventHandler<Event.JavascriptBindingEventArgs> ResolveObject;
        bool IsBound(string name);
        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);
    }

    public class BindingOptions
    {
    }
}

namespace CefSharp.Event
{
    public class JavascriptBindingEventArgs : EventArgs
    {
        public JavascriptBindingEventArgs(IJavascriptObjectRepository objectRepository, string name)
        {
            ObjectRepository = objectRepository;
            ObjectName = name;
        }

        public IJavascriptObjectRepository ObjectRepository { get; }
        public string ObjectName { get; }
    }
}

namespace CefSharp.Callback
{
    public interface IResourceReadCallback : IDisposable
    {
        void Continue(int bytesRead);
    }

    public interface IResourceSkipCallback : IDisposable
    {
        void Continue(long bytesSkipped);
    }
}

namespace CefSharp.Callbacks
{
    public interface IRunContextMenuCallback : IDisposable
    {
        void Cancel();
    }
}
