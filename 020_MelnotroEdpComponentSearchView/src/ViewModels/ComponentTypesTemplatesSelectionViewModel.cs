/*
 * Builds the editable list of templates for assigning component types. Each template from the
 * templates provider becomes an edit view model that offers the given settings categories as its
 * choices. The list is dirty when any of its items is dirty.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
	public class ComponentTypesTemplatesSelectionViewModel : NotifyPropertyChangedBase
	{
		private TemplateEditViewModel selectedTemplate;
		private bool updateExistingComponents;

		/// <summary>
		/// This is recomputed on every read, so it follows the current selections. Nothing raises a
		/// change notification for it.
		/// </summary>
		public bool IsDirty => ComponentTemplatesCollection.Any(t => t.IsDirty);

		public bool UpdateExistingComponents
		{
			get { return updateExistingComponents; }
			set { Set(ref updateExistingComponents, value); }
		}
		public ObservableCollectionEx<TemplateEditViewModel> ComponentTemplatesCollection { get; }

		public TemplateEditViewModel SelectedTemplate
		{
			get { return selectedTemplate; }
			set { Set(ref selectedTemplate, value); }
		}

		public ComponentTypesTemplatesSelectionViewModel(IList<SettingsCategoryViewModel> allCategories)
		{
			// A new list of category choices is built for each template. Unnamed templates are
			// dropped only after their view models are built, and the rest are sorted by name.
			ComponentTemplatesCollection = new ObservableCollectionEx<TemplateEditViewModel>(TemplatesProvider.AllTemplatesInfo.Select(t => new TemplateEditViewModel(t.Name,
																																																   t.Guid,
																																																   t.ComponentTypeGuid,
																																																   allCategories.Select(c => new BaseDisplayViewModel(c.Guid, c.DisplayValue)).ToList()))
																						.Where(t => !string.IsNullOrEmpty(t.TemplateName)).OrderBy(t => t.TemplateName));
		}

		public void Save()
		{
			if (IsDirty)
			{
			}
		}
	}
}
