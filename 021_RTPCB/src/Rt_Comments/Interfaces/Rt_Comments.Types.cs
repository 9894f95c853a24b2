using System;
using System.Runtime.InteropServices;

// Host types of Rt_Comments.Interfaces that the parts refer to; members are those the code calls.
namespace Rt_Comments.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentThread
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentList
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentedDocument2
    {
        void AddCommentThread(ICommentThread argThread);
    }

    /// <summary>What the comments server module gives other servers.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentServerModule
    {
        ICommentService GetCommentService();
    }

    /// <summary>
    /// What a commented document asks of the comments server: the dialogs of its comments, placed
    /// at screen points of the document's view.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentService
    {
        /// <summary>A comment placed on the document: the dialog that posts it.</summary>
        void ShowCreateThreadDialog(ICommentThreadGraphical argThread, int argX, int argY);

        /// <summary>A comment clicked on the document: its thread's dialog.</summary>
        void ShowCommentDialog([In] [MarshalAs(UnmanagedType.BStr)] string argThreadId, int argX, int argY);

        /// <summary>The view moved: the open dialog follows its comment.</summary>
        void MoveActiveDialog(int argX, int argY);

        void CloseActiveDialog();
    }

    /// <summary>Comment actions on a drawing item; the values are the command codes of Consts.</summary>
    public enum ECommentContextAction
    {
        RemoveDrawingItems = Consts.cCommentCommandRemoveDrawingItems,
        Undo = Consts.cCommentCommandUndo,
        Redo = Consts.cCommentCommandRedo,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentCarrierCommandExecutor
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanExecuteCommand(ECommentContextAction argAction, [MarshalAs(UnmanagedType.IUnknown)] object argParameter);
        void ExecuteCommand(ECommentContextAction argAction, [MarshalAs(UnmanagedType.IUnknown)] object argParameter);
    }

    /// <summary>A comment drawing item as the document carrying it hands it to the properties panel.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentDrawingItemCarrier
    {
        uint GetColor();
        void SetColor(uint argValue);
        TDrawingLineSize GetLineSize();
        void SetLineSize(TDrawingLineSize argValue);
        ICommentCarrierCommandExecutor GetCommandExecutor();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentPolylineDrawingItemCarrier : ICommentDrawingItemCarrier
    {
    }
}
