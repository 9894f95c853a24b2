/*
 * Grid service for the preview that brackets data changes with begin and end update calls. It
 * expands or collapses the group row of excluded entities to match the show-excluded setting, and
 * does nothing when no such group is found.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities;
using LibraryMigrator.Server.ViewModels.Interfaces.Services;

namespace LibraryMigrator.Server.Views.Services
{
	public class GridService : ServiceBase, IGridService
	{
		public void SynchronizeExcludedGroupRowState(bool isShowExcluded)
		{
			var grid = (Melnotro.Controls.Wpf.Grid)AssociatedObject;

			if (!TryFindExcludedGroupRowHandle(out int rowHandle, ref grid))
			{
				return;
			}

			if (isShowExcluded)
			{
				grid.ExpandGroupRow(rowHandle);
			}
			else
			{
				grid.CollapseGroupRow(rowHandle);
			}
		}

		public void BeginUpdate()
		{
			((Melnotro.Controls.Wpf.Grid)AssociatedObject).BeginDataUpdate();
		}

		public void EndUpdate()
		{
			((Melnotro.Controls.Wpf.Grid)AssociatedObject).EndDataUpdate();
		}

		/// <summary>
		/// Group row handles are negative, so the search starts at -1 and steps down until the grid
		/// reports an invalid handle; the first row whose view model is marked excluded is
		/// returned.
		/// </summary>
		private static bool TryFindExcludedGroupRowHandle(out int rowHandle, ref Melnotro.Controls.Wpf.Grid grid)
		{
			rowHandle = -1;
			while (grid.IsValidRowHandle(rowHandle))
			{
				var viewModel = (EntityBaseViewModel)grid.GetRow(rowHandle);

				if (viewModel.IsEntityExcluded)
				{
					return true;
				}
				--rowHandle;
			}
			return false;
		}
	}
}
