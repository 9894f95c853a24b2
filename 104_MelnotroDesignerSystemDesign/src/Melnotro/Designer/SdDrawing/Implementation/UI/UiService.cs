/*
 * Acts as the MEF-exported UI service: Initialize stores the server module and turns on visual
 * styles and the DevExpress XP theme, notifications are handed on to the imported drawing-document
 * UI service, and window painting is suspended and resumed with a nesting counter per window
 * handle.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Windows.Forms;
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SdDrawing.Implementation.Native;

namespace Melnotro.Designer.SdDrawing.Implementation.UI
{
    [Export(typeof(IUiService))]
    public class UiService : IUiService
    {
        private const string PanelId = "SDInteractivePropertiesPanelView";

    [Import]
    private IDrawingDocumentUiService drawingDocumentUiService;

        public void Initialize(DXP.ServerModule dxpServerModule, bool noUiMode)
        {
            DxpServerModule = dxpServerModule;

            Application.EnableVisualStyles();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = true;
        }

        public DXP.ServerModule DxpServerModule { get; private set; }

        public void PropagateDxpNotification(RT_ClientServerInterface.INotification notification)
        {
            drawingDocumentUiService.PropagateDxpNotification(notification);
        }

        private int GetWindowPaintingSuspensionCount(IntPtr handle)
        {
            int count;

            // A handle with no entry counts as zero, so a window that was never suspended reads as
            // not suspended.
            if (!windowPaintingSuspensionCounters.TryGetValue(handle, out count))
            {
                return 0;
            }

            return count;
        }

        public void SuspendWindowPainting(IntPtr handle)
        {
            int count = GetWindowPaintingSuspensionCount(handle);

            // Only the first suspend sends WM_SETREDRAW with wParam 0. For example, two suspends
            // send it once and leave the count at 2.
            if (count == 0)
            {
                NativeMethods.SendMessage(handle, 0x000B, IntPtr.Zero, IntPtr.Zero);
            }

            count++;
            windowPaintingSuspensionCounters[handle] = count;
        }

        public void ResumeWindowPainting(IntPtr handle)
        {
            int count = GetWindowPaintingSuspensionCount(handle);

            // A resume without a matching suspend does nothing, so the count never goes below
            // zero.
            if (count == 0)
            {
                return;
            }

            count--;

            // Redraw is turned back on only when the last nested suspend is resumed: going from 2
            // to 1 sends nothing, and going from 1 to 0 sends wParam 1. The entry stays in the
            // dictionary at zero.
            if (count == 0)
            {
                NativeMethods.SendMessage(handle, 0x000B, (IntPtr)1, IntPtr.Zero);
            }

            windowPaintingSuspensionCounters[handle] = count;
        }

        private Dictionary<IntPtr, int> windowPaintingSuspensionCounters = new Dictionary<IntPtr, int>();

        public void DisplayPropertiesPanel()
        {
            // The panel is made visible first and then activated.
            DXP.GlobalVars.Client.GetGUIManager().SetPanelVisibleInCurrentForm(PanelId, true);
            DXP.GlobalVars.Client.GetGUIManager().SetPanelActiveInCurrentForm(PanelId);
        }

    }
}
