using System.Windows.Controls;
using VaultExplorer.Common.Wpf.Utils;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle
{
	/// <summary>
	/// Interaction logic for ItemLifeCycleView.xaml
	/// </summary>
	public partial class ItemLifeCycleView : UserControl
	{
		#region Constructor

		/// <summary>
		/// Constructor method
		/// </summary>
		/// <param name="viewModel"></param>
		public ItemLifeCycleView(ItemLifeCycleViewModel viewModel)
		{
			// DataContext and the back-reference are set before InitializeComponent, so bindings
			// resolve against the view model as soon as they are created.
			DataContext = viewModel;
			viewModel.View = this;
			// The dialog theme is applied before the XAML loads so its resources are there during
			// initialisation.
			this.ApplyDialogsTheme();
			InitializeComponent();
		}
		#endregion
	}
}
