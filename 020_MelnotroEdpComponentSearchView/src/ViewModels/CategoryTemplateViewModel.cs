/*
 * A selectable template entry in a category's template list. It holds the template's folder Guid
 * and path, and tells its owning list whenever its selection actually changes so the owner can
 * refresh its summary strings.
 */
using Melnotro.Edp.ComponentSearch.ServerWrapper;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class CategoryTemplateViewModel : BaseDisplayViewModel
    {
        private bool isSelected;

        public SettingsCategoryTemplatesViewModel ParentViewModel { get; private set; }

        public string FolderGuid { get; }

        public string FolderPath { get; }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (Set(ref isSelected, value))
                {
                    ParentViewModel.OnSelectedTemplatesChanged();
                }
            }
        }

        public CategoryTemplateViewModel(SettingsCategoryTemplatesViewModel parentViewModel, string displayValue, string guid,
            string folderGuid, string folderPath, bool isSelected)
            : base(guid, displayValue)
        {
            FolderGuid = folderGuid;
            FolderPath = folderPath;
            ParentViewModel = parentViewModel;

            // This must stay after ParentViewModel is assigned, because the setter calls the
            // parent when the value changes. An initial false causes no call.
            IsSelected = isSelected;
        }
    }
}
