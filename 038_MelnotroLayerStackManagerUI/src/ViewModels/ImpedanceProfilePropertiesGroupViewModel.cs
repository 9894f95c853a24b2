/*
 * Builds the properties-panel group for one selected impedance profile. The group path is the
 * parent's path combined with the profile's view id. Content is an initialized
 * ImpedanceProfileViewModel, or null when there is no id or no matching profile.
 */
using System;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ImpedanceProfilePropertiesGroupViewModel : PropertiesGroup
    {
        public static string GetFullViewPath(IViewModel parentViewModel, Guid? impedanceProfileId) => ViewModelPath.Combine(parentViewModel.FullViewPath, ImpedanceProfileViewModel.GetViewId(impedanceProfileId));

        public override string DisplayName => "Selected Impedance Profile Properties";
        public override object Content { get; }

        public ImpedanceProfilePropertiesGroupViewModel(DocumentViewChildViewModelBase documentChildViewModel, Guid? impedanceProfileId)
            : base(GetFullViewPath(documentChildViewModel, impedanceProfileId))
        {
            // GetOrDefault turns an id that is not a key of the stackup's profile dictionary into
            // null, which leaves Content null instead of throwing.
            var impedanceProfile = impedanceProfileId.HasValue ? documentChildViewModel.Document.Stackup.ImpedanceProfiles.Dictionary.GetOrDefault(impedanceProfileId.Value) : null;
            var impedanceProfileViewModel = impedanceProfile != null ? new ImpedanceProfileViewModel(documentChildViewModel, impedanceProfile) : null;
            impedanceProfileViewModel?.Initialize();
            this.Content = impedanceProfileViewModel;
        }
    }
}
