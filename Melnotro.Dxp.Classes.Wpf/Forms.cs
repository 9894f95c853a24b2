using System;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using DXP;

namespace Melnotro.Dxp.Classes.Wpf
{
    /// <summary>
    /// A host dialog showing a WPF view. It closes when the view model sets its dialog result;
    /// sizes are given in WPF units.
    /// </summary>
    public class WpfServerDialog : System.Windows.Forms.Form, Melnotro.Dxp.Interfaces.IWpfServerDialog
    {
        private readonly IDialogViewModel viewModel;

        public WpfServerDialog(UserControl view, IDialogViewModel viewModel)
        {
            this.viewModel = viewModel;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            Controls.Add(new ElementHost { Dock = System.Windows.Forms.DockStyle.Fill, Child = view });
            if (view != null && view.DataContext == null)
                view.DataContext = viewModel;
            if (viewModel != null)
                viewModel.OnDialogResultSet += OnDialogResultSet;
        }

        public string Title
        {
            get => Text;
            set => Text = value;
        }

        /// <summary>The help topic shown on F1.</summary>
        public string HelpName { get; set; }

        public new System.Windows.Size Size
        {
            get => new System.Windows.Size(base.Size.Width, base.Size.Height);
            set => base.Size = new System.Drawing.Size((int)value.Width, (int)value.Height);
        }

        public new System.Windows.Size MinimumSize
        {
            get => new System.Windows.Size(base.MinimumSize.Width, base.MinimumSize.Height);
            set => base.MinimumSize = new System.Drawing.Size((int)value.Width, (int)value.Height);
        }

        /// <summary>Shows the dialog modally; the result is the one the view model set, null when closed otherwise.</summary>
        public bool? ShowUserDialog()
        {
            SetSize();
            var result = ShowDialog();
            return result == System.Windows.Forms.DialogResult.OK ? true : result == System.Windows.Forms.DialogResult.Cancel ? false : null;
        }

        /// <summary>Sets Size and MinimumSize before the dialog is shown.</summary>
        protected virtual void SetSize()
        {
        }

        protected override void OnHelpRequested(System.Windows.Forms.HelpEventArgs hevent)
        {
            base.OnHelpRequested(hevent);
            if (!string.IsNullOrEmpty(HelpName))
                hevent.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && viewModel != null)
                viewModel.OnDialogResultSet -= OnDialogResultSet;
            base.Dispose(disposing);
        }

        private void OnDialogResultSet(object sender, WpfServerDialogResultArgs e)
        {
            DialogResult = e.DialogResult == true ? System.Windows.Forms.DialogResult.OK
                : e.DialogResult == false ? System.Windows.Forms.DialogResult.Cancel
                : System.Windows.Forms.DialogResult.None;
            if (DialogResult != System.Windows.Forms.DialogResult.None)
                Close();
        }
    }
}

namespace Melnotro.Controls.Wpf
{
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;
    using DXP;

    // In the control library's namespace, where its callers look for it; it lives here because it is a host options form.
    /// <summary>A host options page showing a WPF view.</summary>
    public class WpfOptionsForm : OptionsForm, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private readonly ElementHost host = new ElementHost { Dock = System.Windows.Forms.DockStyle.Fill };

        public WpfOptionsForm()
        {
            Controls.Add(host);
        }

        /// <summary>The WPF view of the page.</summary>
        public System.Windows.FrameworkElement Child => host.Child as System.Windows.FrameworkElement;

        public void SetView(UserControl control)
        {
            host.Child = control;
            if (control != null && control.DataContext == null)
                control.DataContext = this;
        }

        /// <summary>Marks the page changed (or unchanged) for the host's options dialog.</summary>
        protected void SetModified(bool modified)
        {
            if (modified)
                SetModified();
            else
                ClearModified();
        }

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Stores a changed value, raises PropertyChanged and marks the page modified.</summary>
        protected bool Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            SetModified();
            return true;
        }

        /// <summary>The notification code the page reacts to; 0 for none.</summary>
        public virtual int GetNotificationCode() => 0;

        /// <summary>Shows the stored options in the controls.</summary>
        public virtual void SetStateControls()
        {
        }

        /// <summary>Stores the options the controls show.</summary>
        public virtual void GetStateControls()
        {
        }
    }
}
