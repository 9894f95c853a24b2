using System;

namespace Melnotro.Controls.Wpf.Dialogs
{
    /// <summary>The standard buttons of a dialog; combinations name the usual button sets.</summary>
    [Flags]
    public enum DialogButtons
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 4,
        No = 8,
        Save = 16,
        Apply = 32,
        OKCancel = OK | Cancel,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel,
    }

    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Save,
        Apply,
    }

    /// <summary>One button of a dialog: its text and the result it closes the dialog with.</summary>
    public class DialogButtonViewModel : NotifyPropertyChangedBase
    {
        private string title;
        private bool isEnabled = true;

        public string Title
        {
            get => title;
            set => Set(ref title, value);
        }

        public DialogResult Result { get; set; }

        public bool IsDefault { get; set; }

        public bool IsCancel { get; set; }

        public bool IsEnabled
        {
            get => isEnabled;
            set => Set(ref isEnabled, value);
        }

        internal static DialogButtonViewModel FromButton(DialogButtons button, DialogButtons defaultButton, DialogButtons cancelButton)
        {
            var result = ToResult(button);
            return new DialogButtonViewModel
            {
                Title = result.ToString(),
                Result = result,
                IsDefault = button == defaultButton,
                IsCancel = button == cancelButton,
            };
        }

        internal static DialogResult ToResult(DialogButtons button)
        {
            switch (button)
            {
                case DialogButtons.OK: return DialogResult.OK;
                case DialogButtons.Cancel: return DialogResult.Cancel;
                case DialogButtons.Yes: return DialogResult.Yes;
                case DialogButtons.No: return DialogResult.No;
                case DialogButtons.Save: return DialogResult.Save;
                case DialogButtons.Apply: return DialogResult.Apply;
                default: return DialogResult.None;
            }
        }
    }

    /// <summary>The content of a message dialog: an icon and a text.</summary>
    public class InformationDialogViewModel : NotifyPropertyChangedBase
    {
        public InformationDialogViewModel(object icon, string text)
        {
            Icon = icon;
            Text = text;
        }

        public object Icon { get; }

        public string Text { get; }
    }
}
