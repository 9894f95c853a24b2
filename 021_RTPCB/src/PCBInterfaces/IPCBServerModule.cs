/*
 * Declares the PCB server module's COM contract, extending IServerModule. It covers creating,
 * destroying and looking up documents, and listing documents and views by count and index. It also
 * creates and registers server views, exposes shared services such as the client, command
 * launcher, workspace, UI manager and clipboard, and provides factory methods for painters,
 * library views and library loading. Strings cross as BSTRs, interfaces as interface pointers and
 * booleans as single bytes, and member order is the vtable order the native side sees.
 */
using System;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;
using RT_PCB;

namespace PCBInterfaces
{
    [Guid("14A7231F-DBAA-4A23-BE91-111B6B59C2C3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBServerModule : IServerModule
    {
        void ApplicationIdle();
        void ReceiveNotification([In, MarshalAs(UnmanagedType.Interface)] INotification argNotification);

        /// <summary>
        /// The document kind and file name are both input-only BSTRs, and the new document comes
        /// back as an IServerDocument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IServerDocument CreateDocument([In, MarshalAs(UnmanagedType.BStr)] string argKind, [In, MarshalAs(UnmanagedType.BStr)] string argFileName);
        void DestroyDocument([In, MarshalAs(UnmanagedType.Interface)] IServerDocument argDocument);

        [return: MarshalAs(UnmanagedType.Interface)]
        IClient GetClient();

        [return: MarshalAs(UnmanagedType.Interface)]
        ICommandLauncher GetCommandLauncher();
        /// <summary>
        /// Documents are enumerated by pairing this count with GetDocuments(index), and views in
        /// the same way with GetViewCount and GetViews.
        /// </summary>
        int GetDocumentCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IServerDocument GetDocuments(int argIndex);
        IntPtr GetHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModuleName();

        [return: MarshalAs(UnmanagedType.Interface)]
        IProcessControl GetProcessControl();
        int GetViewCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IServerView GetViews(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        IDocumentOptionsView CreateOptionsView([In, MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IServerView CreateServerView([In, MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IServerDocumentView CreateServerDocView([In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.Interface)] IServerDocument argDocument);
        /// <summary>
        /// RemoveServerView and AddServerView take an existing IServerView, unlike
        /// CreateServerView, which builds one from a name.
        /// </summary>
        void RemoveServerView([In, MarshalAs(UnmanagedType.Interface)] IServerView argView);
        void AddServerView([In, MarshalAs(UnmanagedType.Interface)] IServerView argView);

        /// <summary>
        /// Takes the same kind and file name as CreateDocument plus a flag for whether the document
        /// appears in the tree, marshaled as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IServerDocument CreateDocumentShowOrHide([In, MarshalAs(UnmanagedType.BStr)] string argKind, [In, MarshalAs(UnmanagedType.BStr)] string argFileName, [MarshalAs(UnmanagedType.I1)] bool argShowInTree);

        [return: MarshalAs(UnmanagedType.Interface)]
        IServerDocument GetShadowDocument([In, MarshalAs(UnmanagedType.BStr)] string argFileName);
        /// <summary>
        /// A parameterless, void entry that still takes up one vtable slot, so the members after it
        /// keep their positions.
        /// </summary>
        void DoNotUse_GetState_PCBEngine_0();

        /// <summary>
        /// Global variables come back as an untyped object through an interface pointer, so callers
        /// must cast or query it themselves.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetState_GlobalVars();
        void RefreshDocumentView([MarshalAs(UnmanagedType.BStr)] string argDocumentPath);
        /// <summary>
        /// The painter is passed by reference as an interface object, so the implementation can
        /// replace the caller's reference along with using it.
        /// </summary>
        void PcbApi_Export_ToPainter([MarshalAs(UnmanagedType.Interface)] ref object argPainter, [In, MarshalAs(UnmanagedType.BStr)] string argLibReference, [In, MarshalAs(UnmanagedType.BStr)] string argLibraryPath);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ComponentPainterView CreateComponentPainter();

        /// <summary>
        /// Every font setting is passed by reference so the dialog can write edited values back
        /// into the caller's variables, and each bool, including the return value, marshals as one
        /// byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RunFontEditorDialog(ref int argTextHeight, [MarshalAs(UnmanagedType.I1)] ref bool argUseTTFont, [MarshalAs(UnmanagedType.BStr)] ref string argStrokeFontName, ref int argStrokeWidth, [MarshalAs(UnmanagedType.BStr)] ref string argTTFontName, [MarshalAs(UnmanagedType.I1)] ref bool argTTBold, [MarshalAs(UnmanagedType.I1)] ref bool argTTItalic, [MarshalAs(UnmanagedType.I1)] ref bool argTTInverted, ref int argTTInvertedBorder);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DocumentPainterView CreateDocumentPainter(TPCB_DocumentPainterMode argMode);

        /// <summary>
        /// Loads a library from the given path and returns it as an IPCB_Library.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library LoadPCBLibraryFromFile([In, MarshalAs(UnmanagedType.BStr)] string argPath);

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IWorkspace GetWorkspace();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Client_ExistSpecific([In, MarshalAs(UnmanagedType.BStr)] string argFileName);

        [return: MarshalAs(UnmanagedType.BStr)]
        string VFS_ResolveShortCut([In, MarshalAs(UnmanagedType.BStr)] string argFileName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStackupDocumentPainterView CreateLayerStackupPainter();

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIManager GetState_UIManager();

        [return: MarshalAs(UnmanagedType.Interface)]
        IExternalForm CreatePCBLibraryView();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPanelGroupView CreateGroupView();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ClipBoard GetPCBClipboard();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaLibraryManager GetPadViaLibraryManager();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_SelectionFilter GetInspectorSelectionFilter([In, MarshalAs(UnmanagedType.BStr)] string argDocumentKind);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaPainterView CreatePadViaPainter();

        /// <summary>
        /// No MarshalAs is given here, but a string parameter on a COM interface method marshals as
        /// a BSTR by default, so this path crosses the same way as the others.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library CreateAndLoadPCBLibraryFromFile([In] string argPath);
    }
}
