/*
 * Holds the title, command and checked flag of one context menu entry for binding.
 */
using Melnotro.Controls.Wpf;
using System.Windows.Input;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree {
    public class ContextCommandViewModel : NotifyPropertyChangedBase {
        public string OperationTitle { get; }
        public ICommand OperationCommand { get; }
        public string OperationImageSource { get; }
        /// <summary>
        /// Settable after construction, but the setter raises no change notification, so a bound
        /// view does not see later changes.
        /// </summary>
        public bool OperationChecked { get; set; }

        public ContextCommandViewModel(string title, ICommand operationCommand) {
            this.OperationTitle = title;
            this.OperationCommand = operationCommand;
            this.OperationChecked = false;
        }

        /// <summary>
        /// Same as the other constructor but sets the initial checked state.
        /// </summary>
        public ContextCommandViewModel(string title, ICommand operationCommand, bool operationChecked) {
            this.OperationTitle = title;
            this.OperationCommand = operationCommand;
            this.OperationChecked = operationChecked;
        }
    }
}
