/*
 * Window that displays whatever view model it receives as its data context.
 */
using System.Windows;

namespace Melnotro.Edp.PartSearch.Plugin
{
	public partial class TestWindow : Window
	{
		public TestWindow(object viewModel)
		{
			InitializeComponent();
			DataContext = viewModel;
		}
	}
}
