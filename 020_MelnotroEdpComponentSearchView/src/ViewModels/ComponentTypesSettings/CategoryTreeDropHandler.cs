/*
 * Handles drag-and-drop in the category tree. DragOver and Drop both check CanDrop first, so a
 * refused position gets neither the default feedback nor the default move. After an accepted drop,
 * the dragged category gets a new parent guid and OnDrop is raised with that category as the
 * sender.
 */
using Melnotro.Controls.Wpf.DragDropSupport;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings
{
	public class CategoryTreeDropHandler : DefaultDropHandler
	{
		public event EventHandler OnDrop;

		public override void Drop(IDropInfo dropInfo)
		{		    
            if (CanDrop(dropInfo))
            {
                // The default handler moves the item first. Only then is its parent guid
                // rewritten, and OnDrop fires last, so listeners see both changes.
                base.Drop(dropInfo);
                var treeViewItem = dropInfo.VisualTargetItem as TreeViewItem;
                var childrenCount = treeViewItem?.Items.Count;

                var sourceCategory = dropInfo.DragInfo.SourceItem as SettingsCategoryViewModel;
                // The target becomes the parent only if the drop is onto its centre and its tree item
                // already has children. A drop anywhere else makes the category a root, with an empty parent guid.
                var parent = (childrenCount > 0 && dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.TargetItemCenter))
                    ? dropInfo.TargetItem as SettingsCategoryViewModel : null;

                sourceCategory?.SetNewParent(parent != null ? parent.Guid : "");

                this.OnDrop?.Invoke(sourceCategory, EventArgs.Empty);
            }
		}

		public override IEnumerable ExtractData(object data)
		{
			if (data is IEnumerable enumerable)
			{
				var list = new List<SettingsCategoryViewModel>();
				// Each element of a multi-item payload must be an IDataObject. Data that is not a
				// category view model becomes a null entry.
				foreach (IDataObject element in enumerable)
				{
					list.Add(element.GetData(typeof(SettingsCategoryViewModel)) as SettingsCategoryViewModel);
				}
				return list;
			}
			return Enumerable.Repeat(((IDataObject)data).GetData(typeof(SettingsCategoryViewModel)), 1);
		}

		public override void DragOver(IDropInfo dropInfo)
		{
			if (CanDrop(dropInfo))
			{
				base.DragOver(dropInfo);
			}
		}

		private static bool CanDrop(IDropInfo dropInfo)
		{
			// A drop onto the centre of any item is always allowed. A drop before or after an item
			// is allowed only when a category that has a parent lands beside a root category,
			// which moves it up to root level.
			if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.TargetItemCenter))
			{
				return true;
			}

			if (dropInfo.DragInfo.Data is SettingsCategoryViewModel sourceViewModelModel)
			{
				if (dropInfo.TargetItem is SettingsCategoryViewModel targetViewModel && 
					targetViewModel.ParentGuid == string.Empty && sourceViewModelModel.ParentGuid != string.Empty)
				{
					return true;
				}
			}			
			return false;
		}
	}
}
