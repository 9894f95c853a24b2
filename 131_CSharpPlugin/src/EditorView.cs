/*
 * Accepts documents dragged onto the editor view and forwards PCB and multi-board assembly files
 * to the MultiBoardAssembly module as an ImportPart command. The class is a document editor view
 * that implements the drag-drop target callbacks. Drag-over only adjusts the cursor, and drop does
 * the routing. The enter, leave and paint callbacks are empty bodies that the interface requires.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using DXP;
using RT_ClientServerInterface;
using RT_DragDrop;

namespace CSharpPlugin
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this object only through the interfaces it
    /// implements, not through a generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class EditorView : DXP.ServerDocumentEditorView, IDragDropTarget
    {
        public const string ViewName = "DocumentView";

        public EditorView(DXP.ServerEditorForm argFrm, string argViewName, IServerDocument argOwnerDocument)
            : base(argFrm, argViewName, argOwnerDocument)
        {
        }

        public void HandleDragDrop([In, MarshalAs(UnmanagedType.Interface)]
            IDragDropObject argDragDropInfo)
        {
            IDocumentDragDropInfo dragDropInfo = argDragDropInfo as IDocumentDragDropInfo;

            if (dragDropInfo != null)
            {
                DocumentViewInstance instance = (this.GetOwnerDocument() as Document).DocumentViewInstance;
                string filename = dragDropInfo.GetDocumentPath();

                string documentKind = dragDropInfo.GetDocumentKind();

                // A path that no longer exists on disk ends the drop before any command is sent.
                if (!File.Exists(filename))
                {
                    return;
                }

                string part = null;

                // Only these two document kinds map to a part code; any other kind leaves part
                // null, and the drop is ignored.
                switch (documentKind)
                {
                    case "PCB":
                        {
                            part = "PCB";
                            break;
                        }

                    case "MultiBoardAssembly":
                        {
                            part = "MBA";
                            break;
                        }
                }


                if (string.IsNullOrEmpty(part) == false)
                {
                    // Parameters are pipe-separated key=value pairs; dropping a PCB at C:\a.PcbDoc
                    // sends "Part=PCB|FileName=C:\a.PcbDoc". The null-conditional passes a null
                    // view when there is no client.
                    DXP.Utils.MessageRouterSendCommandToModule("MultiBoardAssembly:ImportPart", "Part=" + part + "|FileName=" + filename, GlobalVars.Client?.GetCurrentView());
                }
            }
        }

        public void HandleDragEnter([In, MarshalAs(UnmanagedType.Interface)]
            IDragDropObject argDragDropInfo)
        {
        }

        public void HandleDragLeave([In, MarshalAs(UnmanagedType.Interface)]
            IDragDropObject argDragDropInfo)
        {
        }

        public void HandleDragOver([In, MarshalAs(UnmanagedType.Interface)]
            IDragDropObject argDragDropInfo)
        {
            IDocumentDragDropInfo dragDropInfo = argDragDropInfo as IDocumentDragDropInfo;

            if (dragDropInfo != null)
            {
                string documentKind = dragDropInfo.GetDocumentKind();

                // Only PCB documents get the arrow cursor here; other kinds leave the cursor
                // unchanged.
                if (documentKind == "PCB")
                {
                    // The cursor handle is narrowed to 32 bits and then wrapped in a UIntPtr, the
                    // type SetCursor takes.
                    dragDropInfo.SetCursor(new UIntPtr((uint)(int)System.Windows.Forms.Cursors.Arrow.Handle));
                }
            }
        }

        public void HandleDragPaint([In, MarshalAs(UnmanagedType.Interface)]
            IDragDropObject argDragDropInfo, rt_basic.TMsg argMsg)
        {
        }

        /// <summary>
        /// The result is marshalled as a one-byte boolean; returning false reports the key as not
        /// handled.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool HandleKeyPress([In, MarshalAs(UnmanagedType.Interface)]
            IDragDropObject argDragDropInfo, int argKey, rt_basic.TShiftState argShift)
        {
            return false;
        }
    }
}
