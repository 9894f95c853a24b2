namespace DXP
{
    /// <summary>
    /// DXP Notification Type class, mirroring a DLL enum for access through C# code
    /// </summary>
    public sealed class NotificationType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        public const string Notification = "melnotro.dxp.unknown";
        /// <summary>
        /// Notify that DXP Shutting Down; upto sub-process to close formwindow
        /// </summary>
        public const string NotificationShutDown = "melnotro.dxp.shutdown";
        /// <summary>
        /// Header for various notifications related to the portal
        /// </summary>
        public const string MelnotroPortalNotification = "melnotro.dxp.portal";

        /// <summary>
        /// Arg1Code has Notification Code, Arg2Code (1 if Windows form active notification is needed, 0 otherwise)
        /// </summary>
        public const string DocumentNotification = "melnotro.dxp.document";
        /// <summary>
        /// Notify client that DXP wants to know if document can close or compile
        /// </summary>
        public const string DocumentRequest = "melnotro.dxp.documentrequest";
        /// <summary>
        /// Arg1Code has a DXPModule enum value for the internal DXP DLL module whose state has changed
        /// </summary>
        public const string ModuleNotification = "melnotro.dxp.module";
        /// <summary>
        /// Usually Notification Code is SystemNotificationCode.SystemPreferencesChanged
        /// </summary>
        public const string SystemNotification = "melnotro.dxp.system";
        /// <summary>
        /// Notifications about changes in view data (i.e. the clipboard, toolbars, options for templates and compilers)
        /// </summary>
        public const string ViewNotification = "melnotro.dxp.view";
        /// <summary>
        /// Notifications with code value as specified in enum type DXPDocumentFormState; including
        /// DocumentFormActivated, DocumentFormDeActivated, DocumentFormCreated, DocumentFormDestroyed
        /// </summary>
        public const string DocumentFormNotification = "melnotro.dxp.documentform";
        /// <summary>
        /// These category strings are compared with what the host sends, so each value must match
        /// the host's text exactly, including letter case.
        /// </summary>
        public const string MessagesNotification = "melnotro.dxp.message";
        /// <summary>
        /// Notify that a drag &amp; drop operation within DXP has finished
        /// </summary>
        public const string DragDropNotification = "melnotro.dxp.dragdrop";
        /// <summary>
        /// Arg1Code has Notification Code, Arg2Code empty
        /// </summary>
        public const string VCSNotification = "melnotro.dxp.vcs";
        /// <summary>
        /// Changing any value here stops handlers that compare against it from matching the host's
        /// notification.
        /// </summary>
        public const string SoftDesignNotification = "melnotro.dxp.softdesign";
        public const string WaveSimNotification = "melnotro.dxp.wavesim";
        public const string EDMNotification = "melnotro.dxp.edm";
        public const string NexusNotification = "melnotro.dxp.nexus";
        /// <summary>
        /// This value begins with the text of NexusNotification. A prefix test for the shorter
        /// string would also match this one, so compare whole strings.
        /// </summary>
        public const string NexusNotificationWithInterface = "melnotro.dxp.nexus.interface";
        public const string BreakPointNotification = "melnotro.dxp.breakpoint";
        public const string ValidateStateTransitionNotification = "melnotro.dxp.validatestatetransition";
        /// <summary>
        /// The upper-case "SDK" is part of the value. An ordinal comparison with a lower-case form
        /// would not match.
        /// </summary>
        public const string SDKNotification = "melnotro.dxp.SDK";
        public const string WatchNotification = "melnotro.dxp.watch";
        public const string WebBrowserNotification = "melnotro.dxp.webbrowser";
        /// <summary>
        /// This value begins with the text of EDMNotification. A prefix test for the EDM category
        /// would also catch PCB release data.
        /// </summary>
        public const string PCBReleaseDataNotification = "melnotro.dxp.edm.pcbreleasedata";
        public const string EvsLmNotification = "melnotro.dxp.evslm";   // A notification about changes or usage of EVS-LM features
        /// <summary>
        /// The "ex" suffix makes this a separate category from ValidateStateTransitionNotification.
        /// Both need their own handling.
        /// </summary>
        public const string ValidateStateTransitionNotificationEx = "melnotro.dxp.validatestatetransitionex";
        public const string GUIManagerNotification = "melnotro.dxp.guimanager";
        public const string EventNavigatedNotification = "melnotro.dxp.eventnavigated";
    }
}
