/*
 * Builds a checkable list of every known template for one category, marking those whose Guid is in
 * the given list, and turns the current selection into display and tooltip strings. Selection
 * state lives on the child items. Each child calls back here when its selection changes, and that
 * call raises notifications for the two display values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class SettingsCategoryTemplatesViewModel : NotifyPropertyChangedBase
    {
        private IList<string> originalSelectedTemplates;

        private SettingsCategoryViewModel parent;

        public ObservableCollectionEx<CategoryTemplateViewModel> CategoryTemplates { get; }

        public IList<CategoryTemplateViewModel> SelectedTemplates =>
            CategoryTemplates.Where(c => c.IsSelected).ToList();

        /// <summary>
        /// The comparison is order-sensitive: selected Guids follow CategoryTemplates order, so an
        /// original list ["b","a"] whose templates are both still selected but appear in order a,b
        /// reports a change.
        /// </summary>
        public bool HasChanges =>
            !originalSelectedTemplates.SequenceEqual(SelectedTemplates.Select(t => t.Guid));

        public string TemplatesDisplayValue
        {
            get
            {
                var res = SelectedTemplates;
                if (res.Any())
                {
                    return string.Join(",", res.Select(t => t.DisplayValue));
                }

                return string.Empty;
            }
        }

        public string TemplatesToolTip => TemplatesDisplayValue;

        /// <summary>
        /// Lists each distinct folder path once, separated by commas with no spaces.
        /// </summary>
        public string FoldersToolTip => string.Join(",", SelectedTemplates.Select(t => t.FolderPath).Distinct());

        public string FolderDisplayValue
        {
            get
            {
                var selected = SelectedTemplates;
                if (!selected.Any())
                {
                    return string.Empty;
                }

                // If all selected templates are in one folder, that path is shown; mixed folders,
                // for example "A" and "B", show "*".
                var isSameFolder = selected.All(s => string.Equals(s.FolderPath, selected.First().FolderPath));
                if (isSameFolder)
                {
                    return selected.First().FolderPath;
                }

                return "*";
            }
        }
        
        public SettingsCategoryTemplatesViewModel(IList<string> selectedTemplates, SettingsCategoryViewModel parentModel)
        {
            parent = parentModel;
            originalSelectedTemplates = selectedTemplates;
            CategoryTemplates = new ObservableCollectionEx<CategoryTemplateViewModel>(TemplatesProvider.AllTemplatesInfo
                .Select(t => new CategoryTemplateViewModel(this, t.Name, t.Guid, t.FolderGuid, t.Folder, 
                selectedTemplates.Contains(t.Guid))));
        }

        /// <summary>
        /// The tooltips and HasChanges are computed each time they are read, so only the two
        /// display values are raised here.
        /// </summary>
        public void OnSelectedTemplatesChanged()
        {
            OnPropertyChanged("TemplatesDisplayValue");
            OnPropertyChanged("FolderDisplayValue");
        }
    }
}
