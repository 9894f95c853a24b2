/*
 * Base for one breadcrumb value. It holds the display text and exposes click and cancel commands
 * that run the subclass's overrides of the two abstract methods.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Breadcrumps
{
    public abstract class CrumpValueViewModel
    {
        public string Value { get; }
        public ICommand CancelCommand { get;  }
        public ICommand ClickCommand { get; }

        protected CrumpValueViewModel(string value)
        {
            this.Value = value;
            this.ClickCommand = new SimpleCommand(ClickExecute);
            this.CancelCommand = new SimpleCommand(CancelExecute);
        }

        protected abstract void CancelExecute();
        protected abstract void ClickExecute();
    }
}
