/*
 * Passes a set of pad/via templates to the native GUI manager for drag and drop once the mouse
 * leaves the view. SetDragObjects builds the native template list, and ChangeMouseState then
 * drives it: going outside starts the native drag, and coming back inside sets the list's cancel
 * flag. The last mouse state is kept, so a repeated report of the same state does nothing.
 */
using Melnotro.Controls.Wpf.Drag;
using Melnotro.PCB.Common.DocumentViews.Models;
using Basic;
using DevExpress.Mvvm;
using PadViaLibraryDragDrop;
using RT_ClientServerInterface;
using RT_DragDrop;
using RT_PCB;
using System.Collections.Generic;
using RT_ClientServerInterface.GuiManager;
using Base;

namespace Melnotro.PCB.Common.DocumentViews.Drag
{
    public class OutsidePadViaDragController : IDragController<PadViaTemplate>
    {
        private IGUIManager nativeGuiManager;
        private IDragDropPadViaTemplateList dragList;
        private MouseState mouseState;

        public OutsidePadViaDragController(IGUIManager nativeGuiManager)
        {
            this.nativeGuiManager = nativeGuiManager;
        }

        public void SetDragObjects(IEnumerable<IDragObject<PadViaTemplate>> dragObjects)
        {
            // Each call starts a new list, so templates from an earlier call are dropped.
            dragList = PcbDotNetHelpers.Factory.CreateDragDropPadViaTemplateList();
            foreach (var dragObj in dragObjects)
            {
                var template = dragObj.Value.PcbPadViaTemplate.I_ObjectAddress();
                dragList.InsertTemplate(template);
            }
        }

        public void ChangeMouseState(MouseState state)
        {
            if (mouseState == state)
            {
                return;
            }
            mouseState = state;
            // The state is stored even when there is nothing to drag, so a later report of the
            // same state returns early. For example, reporting Outside before SetDragObjects and
            // then Outside again never starts a drag.
            if (dragList == null || dragList.GetState_Count() == 0)
            {
                return;
            }
            switch (mouseState)
            {
                case MouseState.Inside:
                    {
                        CancelDragAndDrop();
                        break;
                    }
                case MouseState.Outside:
                    {
                        BeginDragAndDrop();
                        break;
                    }
            }
        }

        private void CancelDragAndDrop()
        {
            dragList.SetCancelDragDrop(true);
        }

        private void BeginDragAndDrop()
        {
            dragList.SetCancelDragDrop(false);
            nativeGuiManager.BeginDragDrop(dragList);
        }
    }
}
