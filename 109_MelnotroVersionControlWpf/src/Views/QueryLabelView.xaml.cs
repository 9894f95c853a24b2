using System.Windows.Controls;
using System.Windows.Input;

using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;

namespace Melnotro.VersionControl.Wpf.Views
{
    /// <summary>
    /// Interaction logic for QueryLabelView.xaml.
    /// </summary>
    public partial class QueryLabelView : UserControl, IQueryLabelView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryLabelView" /> class.
        /// </summary>
        public QueryLabelView()
        {
            this.InitializeComponent();

            // Makes OK the focused element, so pressing Enter right away confirms the label.
            FocusManager.SetFocusedElement(this, this.OKButton);
        }
        #endregion
    }
}
