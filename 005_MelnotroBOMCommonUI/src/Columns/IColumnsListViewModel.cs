/*
 * Contract for a list of column view models with a selected item and commands to add and delete
 * columns.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Melnotro.BOM.Common.UI.Columns
{
	public interface IColumnsListViewModel
	{
		IColumnViewModel SelectedItem { get; set; }
		ObservableCollection<IColumnViewModel> Items { get; }
		ICommand AddColumnCommand { get; }
		ICommand DeleteColumnCommand { get; }
	}
}
