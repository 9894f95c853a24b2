/*
 * Hosts the WPF editor inside a Windows Forms server editor form and passes certain keystrokes
 * from the WPF content on to the host client. The KeyDown handler follows the hosted child: when
 * the child is replaced, the handler moves from the old element to the new one, and it is removed
 * when the form closes.
 */
using DXP;
using RT_Client;
using System;
using System.Windows.Forms.Integration;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
  public class LsmDocumentEditorForm : ServerEditorForm
  {
    public LsmDocumentEditorForm()
    {
      this.InitializeComponent();
      this.WpfHost.ChildChanged += this.WpfHost_ChildChanged;
    }

    private void WpfHost_ChildChanged(object sender, ChildChangedEventArgs e)
    {
      this.UnsubscribeKeyDown(e.PreviousChild);
      this.SubscribeKeyDown(this.WpfHost.Child);
    }

    protected override void OnClosed(EventArgs e)
    {
      this.UnsubscribeKeyDown(this.WpfHost.Child);
      base.OnClosed(e);
    }

    private void UnsubscribeKeyDown(object element)
    {
      System.Windows.UIElement uiElement = element as System.Windows.UIElement;
      if (uiElement == null)
        return;

      uiElement.KeyDown -= WpfHostUiElementKeyDown;
    }

    private void SubscribeKeyDown(object element)
    {
      System.Windows.UIElement uiElement = element as System.Windows.UIElement;
      if (uiElement == null)
        return;

      uiElement.KeyDown += WpfHostUiElementKeyDown;
    }

    private void WpfHostUiElementKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      System.Windows.Input.KeyEventArgs keyEventArgs = e;
      // Auto-repeated presses and key-up events are ignored, so a held key reaches the client only
      // once.
      if (keyEventArgs == null || keyEventArgs.IsRepeat || !keyEventArgs.IsDown)
        return;

      this.RouteKeystrokeToClientIfNeeded(keyEventArgs);
    }

    private void RouteKeystrokeToClientIfNeeded(System.Windows.Input.KeyEventArgs e)
    {
      // Only keys pressed with Ctrl or Alt held, and the function keys F1 to F12, are converted to
      // a virtual-key code and offered to the client. The event is marked handled only when the
      // client reports that it processed the key, so every other key stays with the WPF editor.
      if ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control ||
          (System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Alt) == System.Windows.Input.ModifierKeys.Alt ||
          (e.Key >= System.Windows.Input.Key.F1 && e.Key <= System.Windows.Input.Key.F12))
      {
        ushort vkey = Convert.ToUInt16(System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key));
        e.Handled = DXP.Utils.ProcessKeyByClient(vkey);
      }
    }

    private void InitializeComponent()
    {
      this.WpfHost = new ElementHost();
      this.SuspendLayout();

      this.WpfHost.Dock = System.Windows.Forms.DockStyle.Fill;
      this.WpfHost.Location = new System.Drawing.Point(0, 0);
      this.WpfHost.Name = "WpfHost";
      this.WpfHost.Size = new System.Drawing.Size(552, 416);
      this.WpfHost.TabIndex = 0;
      this.WpfHost.Text = "wpfHost";
      this.WpfHost.Child = null;

      this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      this.BackColor = System.Drawing.Color.LightGray;
      this.ClientSize = new System.Drawing.Size(552, 416);
      this.Controls.Add(this.WpfHost);
      this.KeyPreview = true;
      this.Name = "LsmDocumentEditorForm";
      this.ResumeLayout(false);
    }

    public ElementHost WpfHost;
  }
}
