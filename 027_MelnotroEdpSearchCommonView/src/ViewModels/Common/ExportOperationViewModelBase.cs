/*
 * Bindable state of one export action: a caption, enabled and visible flags that raise change
 * notifications, and a command that only derived classes can assign.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common
{
    public class ExportOperationViewModelBase : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Shared placeholder with a null Export command and a no-op RefreshState;
        /// DatasheetsViewModel starts with it.
        /// </summary>
        public static readonly ExportOperationViewModelBase Empty = new ExportOperationViewModelBase();

        private string text;
        private bool enabled;
        private bool visible;

        public string Text
        {
            get { return this.text; }
            set { Set(ref this.text, value); }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { Set(ref this.enabled, value); }
        }

        public bool Visible
        {
            get { return this.visible; }
            set { Set(ref this.visible, value); }
        }

        public ICommand Export { get; protected set; }

        /// <summary>
        /// Does nothing here; derived classes override it to recompute the flags.
        /// </summary>
        public virtual void RefreshState()
        { }
    }
}
