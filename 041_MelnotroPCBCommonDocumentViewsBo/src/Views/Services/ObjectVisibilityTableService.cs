/*
 * Gives keyboard focus to a ListView attached as the associated object, selecting its first entry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Melnotro.Controls.Wpf;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews;
using DevExpress.Mvvm.UI;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Services
{
    internal class ObjectVisibilityTableService : ServiceBase, IObjectVisibilityListService
    {
        #region Properties

        private Melnotro.Controls.Wpf.ListView View
        {
            // Null when the associated object is not this ListView type.
            get { return AssociatedObject as Melnotro.Controls.Wpf.ListView; }
        }

        #endregion

        #region IObjectVisibilityListService Members

        public void BringIntoFocus()
        {
            // The first row is selected before the list takes focus, and focus goes to the list
            // itself rather than to a row container.
            View.SelectedIndex = 0;
            View.Focus();
        }

        #endregion
    }
}
