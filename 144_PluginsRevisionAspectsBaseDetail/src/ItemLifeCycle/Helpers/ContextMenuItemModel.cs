/*
 * Holds one bindable context menu entry: its header text, its command, a ContextMenuEventArgs used
 * as that command's parameter, and an enabled flag. Each setter passes the new value and its own
 * property name to the base Set.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers
{
	public class ContextMenuItemModel : NotifyPropertyChangedBase
	{
		public const string Separator = "-";
		#region Properties

		private string header;
		public string Header
		{
			get { return header; }
			set { Set(ref header, value, nameof(Header)); }
		}

		private ContextMenuEventArgs commandParameter;
		public ContextMenuEventArgs CommandParameter
		{
			get { return commandParameter; }
			set { Set(ref commandParameter, value, nameof(CommandParameter)); }
		}

		private ICommand command;
		public ICommand Command
		{
			get { return command; }
			set { Set(ref command, value, nameof(Command)); }
		}

		/// <summary>
		/// Starts as true, so an entry stays enabled until a caller turns it off.
		/// </summary>
		private bool isEnabled = true;
		public bool IsEnabled
		{
			get { return isEnabled; }
			set { Set(ref isEnabled, value, nameof(IsEnabled)); }
		}
		#endregion Properties
	}
}
