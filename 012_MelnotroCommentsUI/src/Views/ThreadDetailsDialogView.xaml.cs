/*
 * Dialog window for thread details. It resolves its view model from the scope, passing itself as
 * the first constructor argument, and satisfies IClosable by forwarding Closing and Close to the
 * window's own members.
 */
using System.ComponentModel;
using Melnotro.Comments.UI.Interfaces;
using Melnotro.Comments.UI.ViewModels;
using Autofac;
using DialogView = Melnotro.Controls.Wpf.DialogView;

namespace Melnotro.Comments.UI.Views
{
	/// <summary>
	/// Interaction logic for ThreadDetailsDialogView.xaml
	/// </summary>
	public partial class ThreadDetailsDialogView : DialogView,
		IClosable
	{
		public ThreadDetailsDialogView(ILifetimeScope scope)
		{
			InitializeComponent();
			ViewModel = scope.Resolve<ThreadDetailsDialogViewModel>(new PositionalParameter(0,this));
			Initialize(ViewModel, ContentGrid);
		}

		event CancelEventHandler IClosable.Closing
		{
			add => Closing += value;
			remove => Closing -= value;
		}

		void IClosable.Close()
		{
			Close();
		}
	}
}
