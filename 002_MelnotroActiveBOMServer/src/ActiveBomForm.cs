/*
 * Hosts a WPF document view inside a Windows Forms editor form and hands selected keystrokes to
 * the host client. The constructor wraps the view in an ElementHost that fills the form. OnLoad
 * subscribes to WPF's global pre-process input stream, and OnClosed unsubscribes and disposes the
 * host. While the form has focus, a first key-down with Ctrl or Alt held, or any of F1–F12, is
 * converted to a Win32 virtual-key code and offered to the client. The WPF event is marked handled
 * only when the client reports that it consumed the key.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.ActiveBOM.Server.Views;
using DXP;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace Melnotro.ActiveBOM.Server
{
    public class ActiveBomForm: ServerEditorForm
    {
        #region Fields

        private readonly ElementHost wpfControlHost;

        #endregion

        #region Constructors

        public ActiveBomForm(BillOfMaterials bom)
        {
            DocumentView = new MainDocumentView(bom);
            wpfControlHost = new ElementHost { Child = DocumentView, Dock = DockStyle.Fill };
            Controls.Add(wpfControlHost);
        }
        #endregion

        #region Properties

        public MainDocumentView DocumentView { get; }
        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            // InputManager.Current is process-wide, so this handler sees input for every WPF
            // element; the matching removal in OnClosed stops a closed form from intercepting
            // keys.
            InputManager.Current.PreProcessInput += PreProcessWpfInput;
        }

        protected override void OnClosed(EventArgs e)
        {
            InputManager.Current.PreProcessInput -= PreProcessWpfInput;
            wpfControlHost.Dispose();
        }

        #endregion

        #region Input processing

        private void PreProcessWpfInput(object sender, PreProcessInputEventArgs e)
        {
            // Because the subscription is global, this check limits routing to the form that
            // currently holds focus.
            if (!ContainsFocus)
                return;

            // Only initial key-down events pass; auto-repeats and key-ups are ignored, so a held
            // key is routed once.
            if (!(e.StagingItem.Input is KeyEventArgs args) || args.IsRepeat || !args.IsDown)
                return;

            RouteKeystrokeToClientIfNeeded(args);
        }

        private void RouteKeystrokeToClientIfNeeded(KeyEventArgs e)
        {
            var modifiers = Keyboard.Modifiers;
            if ((modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control || (modifiers & System.Windows.Input.ModifierKeys.Alt) == System.Windows.Input.ModifierKeys.Alt
                || e.Key >= Key.F1 && e.Key <= Key.F12)
            {
                var vk = Convert.ToUInt16(KeyInterop.VirtualKeyFromKey(e.Key));
                e.Handled = Utils.ProcessKeyByClient(vk);
            }
        }

        #endregion
    }
}
