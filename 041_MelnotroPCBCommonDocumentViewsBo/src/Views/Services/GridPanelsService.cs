/*
 * Cancels the active command of every GridPanel found in the visual tree below the associated
 * element.
 */
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces;
using DevExpress.Mvvm.UI;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Services
{
    internal class GridPanelsService : ServiceBase, ICancelable
    {
        #region ICancelable Members

        public void Cancel()
        {
            foreach (var gridPanel in DependencyObjectHelper.FindVisualChildren<GridPanel>(AssociatedObject))
            {
                gridPanel.CancelActiveCommand();
            }
        }

        #endregion
    }
}
