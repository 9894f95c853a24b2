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
    /// <summary>An editing control whose value the grid shows it with and takes back from it.</summary>
    internal interface IValueControl
    {
        object Value { get; set; }
    }

    /// <summary>A text box whose Value is its text.</summary>
    public class DevAgeTextBox : TextBox, IValueControl
    {
        public object Value
        {
            get => Text;
            set => Text = value?.ToString() ?? "";
        }
    }

    /// <summary>A text box with a button that asks the owner (DialogOpen) for a value.</summary>
    public class DevAgeTextBoxButton : UserControl, IValueControl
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
    public class DevAgeComboBox : ComboBox, IValueControl
    {
        /// <summary>
        /// Opens the list as a click on the box does: Mono's list answers the mouse only when a click opened it (it takes
        /// the pointer on the click's release).
        /// </summary>
        internal void OpenList()
        {
            var click = new MouseEventArgs(MouseButtons.Left, 1, Width - 4, Height / 2, 0);
            OnMouseDown(click);
            OnMouseUp(click);
            DroppedDown = true;
        }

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
