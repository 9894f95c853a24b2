/*
 * Combo box editor whose popup holds a tree view, where clicking a tree item or pressing Return on
 * the selected one sets the editor's selected item. Each time the popup opens, the tree view is
 * found by its template part name and the mouse handler is moved onto it. The settings class
 * registers this editor so settings-based hosts create it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Popups;
using DevExpress.Xpf.Editors.Settings;

namespace LibraryMigrator.Server.Views.Editors
{
	public class HierarchicalComboBoxEdit : ComboBoxEdit
	{
		private const string PartTreeView = "PART_TreeView";
		private Melnotro.Controls.Wpf.TreeView popupTreeView;

		public HierarchicalComboBoxEdit()
		{
		}

		protected override void OnPopupOpened()
		{
			base.OnPopupOpened();

			// Both lookups throw if the popup or its template lacks the expected part.
			var popupContentControl = ((IPopupContentOwner)this).Child as PopupContentControl ?? throw new Exception("Cannot find popup content control");
			PopupTreeView = popupContentControl.Template.FindName(PartTreeView, popupContentControl) as Melnotro.Controls.Wpf.TreeView ?? throw new Exception($"Cannot find {PartTreeView}");
		}

		private Melnotro.Controls.Wpf.TreeView PopupTreeView
		{
			get { return popupTreeView; }
			// Detaching from the previous tree before attaching keeps a single MouseUp handler
			// when the popup opens repeatedly.
			set
			{
				if (popupTreeView != null)
				{
					popupTreeView.MouseUp -= TreeView_MouseUp;
				}
				popupTreeView = value;
				if (popupTreeView != null)
				{
					popupTreeView.MouseUp += TreeView_MouseUp;
				}
			}
		}

		private void TreeView_MouseUp(object sender, MouseButtonEventArgs e)
		{
			var source = e.OriginalSource as DependencyObject;
			// A Run is a text element rather than a visual, so the search for the enclosing item
			// starts from its parent.
			if (source is Run runTextBlock)
			{
				source = runTextBlock.Parent;
			}
			var treeViewItem = DependencyObjectHelper.FindVisualParent<TreeViewItem>(source);
			if (treeViewItem != null)
			{
				// A click outside every item leaves the selection unchanged and the popup open.
				SelectedItem = treeViewItem.DataContext;
				Popup.IsOpen = false;
			}
		}

		protected override bool ProcessPopupKeyDown(KeyEventArgs e)
		{
			if (e.Key == Key.Return && PopupTreeView.SelectedItem != null)
			{
				SelectedItem = PopupTreeView.SelectedItem;
			}
			return base.ProcessPopupKeyDown(e);
		}
	}

	public class HierarchicalComboBoxEditSettings : ComboBoxEditSettings
	{
		static HierarchicalComboBoxEditSettings()
		{
			RegisterCustomEdit();
		}

		public static void RegisterCustomEdit()
		{
			EditorSettingsProvider.Default.RegisterUserEditor(
				typeof(HierarchicalComboBoxEdit),
				typeof(HierarchicalComboBoxEditSettings),
				() => new HierarchicalComboBoxEdit(),
				() => new HierarchicalComboBoxEditSettings());
		}
	}
}
