/*
 * Lets a template's component type be edited through its display text. The chosen text is mapped
 * back to a type entry, and that entry's guid is compared with the guid given at construction to
 * tell whether the template changed.
 */
using Melnotro.Controls.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
	public class TemplateEditViewModel : NotifyPropertyChangedBase
	{
		private readonly string originalComponentTypeId;
		private readonly List<BaseDisplayViewModel> availableComponentTypes;
		private string selectedComponentTypeDisplay;

		public string TemplateGuid { get; set; }
		public string TemplateName { get; set; }
		public string SelectedComponentTypeDisplay
		{
			get { return selectedComponentTypeDisplay; }
			set { Set(ref selectedComponentTypeDisplay, value); }
		}

		public bool IsDirty
		{
			get
			{
				// A null or empty original with no resolved selection counts as unchanged. Any
				// other guid difference is dirty, including clearing a type that was set.
				if (string.IsNullOrEmpty(originalComponentTypeId))
				{
					if (string.IsNullOrEmpty(SelectedComponentTypeInfo?.Guid))
					{
						return false;
					}
				}
				
				return !string.Equals(originalComponentTypeId, SelectedComponentTypeInfo?.Guid);
			}
		}

		/// <summary>
		/// Matched on exact display text, so the first type with that text wins. The result is null
		/// when nothing matches.
		/// </summary>
		public BaseDisplayViewModel SelectedComponentTypeInfo => availableComponentTypes.FirstOrDefault(t => string.Equals(t.DisplayValue, SelectedComponentTypeDisplay));
		public ObservableCollectionEx<string> AvailableComponentTypes { get; private set; }

		public TemplateEditViewModel(string templateName, string templateGuid, string selectedComponentTypeId, List<BaseDisplayViewModel> availableComponentTypes)
		{
			originalComponentTypeId = selectedComponentTypeId;
			this.availableComponentTypes = availableComponentTypes;
			AvailableComponentTypes = new ObservableCollectionEx<string>(availableComponentTypes.Select(t => t.DisplayValue));
			// An id that is not among the available types leaves the selection null.
			var selectedTypeName = availableComponentTypes.FirstOrDefault(t => string.Equals(t.Guid, selectedComponentTypeId, StringComparison.InvariantCultureIgnoreCase))?.DisplayValue;
			SelectedComponentTypeDisplay = AvailableComponentTypes.FirstOrDefault(t => string.Equals(t, selectedTypeName));
			TemplateName = templateName;
			TemplateGuid = templateGuid;
		}
	}
}
