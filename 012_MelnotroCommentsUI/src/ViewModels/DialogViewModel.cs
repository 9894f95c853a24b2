/*
 * Base class for dialog view models. It holds the services and closable view shared by the derived
 * dialogs and wires CloseCommand to CloseDialog, which a subclass can override to change how
 * closing happens.
 */
using System.Windows.Input;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Interfaces;
using Melnotro.Controls.Wpf;

namespace Melnotro.Comments.UI.ViewModels
{
	public class DialogViewModel : NotifyPropertyChangedBase
	{
		protected readonly IUserManagerService UserManagerService;
		protected readonly ICommentServiceInternal CommentServiceInternal;
		protected readonly ICommentDocumentService CommentDocumentService;
		protected readonly IClosable DialogView;

		public DialogViewModel(IClosable dialogView, ICommentServiceInternal commentServiceInternal,
			ICommentDocumentService commentDocumentService,
			IUserManagerService userManagerService)
		{
			DialogView = dialogView;
			CommentServiceInternal = commentServiceInternal;
			CommentDocumentService = commentDocumentService;
			UserManagerService = userManagerService;
			CloseCommand = new SimpleCommand(CloseDialog);
		}

		protected virtual void CloseDialog()
		{
			DialogView.Close();
		}

		public ICommand CloseCommand { get; }

		/// <summary>
		/// Null unless overridden; the thread-creation dialog returns its thread's Guid here.
		/// </summary>
		public virtual string SelectedThreadID { get; }
	}
}
