// Stand-in for DevAge (SourceGrid's helper library): alignment and the editing controls.
using System;
using System.Windows.Forms;

namespace DevAge.Drawing
{
    public enum ContentAlignment
    {
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight
    }
}

namespace DevAge.Windows.Forms
{
    /// <summary>A text box whose Value is its text.</summary>
    public class DevAgeTextBox : TextBox
    {
        public object Value
        {
            get => Text;
            set => Text = value?.ToString() ?? "";
        }
    }

    /// <summary>A text box with a button that asks the owner (DialogOpen) for a value.</summary>
    public class DevAgeTextBoxButton : UserControl
    {
        private readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill };
        private readonly Button button = new Button { Dock = DockStyle.Right, Text = "...", Width = 24 };

        public DevAgeTextBoxButton()
        {
            Controls.Add(textBox);
            Controls.Add(button);
            button.Click += (s, e) => DialogOpen?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DialogOpen;

        public object Value
        {
            get => textBox.Text;
            set => textBox.Text = value?.ToString() ?? "";
        }
    }

    /// <summary>A combo box whose Value is the selected item, or the typed text.</summary>
    public class DevAgeComboBox : ComboBox
    {
        public object Value
        {
            get => SelectedItem ?? Text;
            set
            {
                SelectedItem = value;
                if (SelectedItem == null)
                    Text = value?.ToString() ?? "";
            }
        }
    }
}
