using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons
{
    /// <summary>The row of buttons of an image message box; it reports the result of the button pressed.</summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteButtonsControl))]
    internal abstract class ButtonsControl : UserControl
    {
        /// <summary>The text and dialog result of one button.</summary>
        public sealed class ButtonDetails
        {
            public static readonly ButtonDetails OK = new ButtonDetails("OK", DialogResult.OK);
            public static readonly ButtonDetails Cancel = new ButtonDetails("Cancel", DialogResult.Cancel);
            public static readonly ButtonDetails Abort = new ButtonDetails("&Abort", DialogResult.Abort);
            public static readonly ButtonDetails Retry = new ButtonDetails("&Retry", DialogResult.Retry);
            public static readonly ButtonDetails Ignore = new ButtonDetails("&Ignore", DialogResult.Ignore);
            public static readonly ButtonDetails Yes = new ButtonDetails("&Yes", DialogResult.Yes);
            public static readonly ButtonDetails No = new ButtonDetails("&No", DialogResult.No);

            public string Text { get; }
            public DialogResult Result { get; }

            public ButtonDetails(string text, DialogResult result)
            {
                Text = text;
                Result = result;
            }
        }

        public event EventHandler<DialogResult> ButtonClicked;

        protected void OnButtonClicked(DialogResult result)
        {
            ButtonClicked?.Invoke(this, result);
        }
    }
}
