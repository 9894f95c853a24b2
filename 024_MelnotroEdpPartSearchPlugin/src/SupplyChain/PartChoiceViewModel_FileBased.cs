/*
 * Wraps one part choice data entry of a component library document for display. The manufacturer
 * name, MPN and description are copied once at construction; missing names and MPNs become empty
 * strings. The rank is read from and written to the document entry. Changing the rank flags the
 * required part choice, the component's part choice list and the document as modified, then raises
 * change notifications for the priority-related properties.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.SupplyChain.Views.ViewModels;
using Rt_ComponentLibrary;
using JetBrains.Annotations;

namespace Melnotro.Edp.PartSearch.Plugin.SupplyChain
{
    /// <summary>
    /// Specific view model for file based part choices.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class PartChoiceViewModel_FileBased : PartChoiceViewModelBase
    {
        public IPartChoiceData Data { get; private set; }

        public IComponentDefinition Component { get; private set; }

        public IComponentLibraryDocument Document { get; private set; }

        protected override int SystemRank
        {
            get
            {
                return Data.GetRank();
            }
            set
            {
                // Setting the current rank again returns here, so nothing is flagged as modified.
                if (Data.GetRank() == value) return;
                Data.SetRank(value);
                Data.GetRequiredPartChoice().SetIsModified(true);
                // Without this flag the changed rank would not be persisted with the part choice
                // list.
                Component.SetPartChoiceListChanged(true);
                Document.SetModified(true);
                OnPropertyChanged("Priority");
                OnPropertyChanged("SystemRank");
                OnPropertyChanged("CanClearRank");
            }
        }

        public PartChoiceViewModel_FileBased(IComponentLibraryDocument document, IComponentDefinition component, IPartChoiceData data, Lazy<System.Threading.Tasks.Task<PartChoiceDynamicDataItem>> dynamicDataLoader)
        {
            Document = document;
            Component = component;
            Data = data;
            ManufacturerName = data.GetManufacturerName() ?? string.Empty;
            MPN = data.GetMPN() ?? string.Empty;
            Description = data.GetDescription();
            // Writes back the rank just read, which hits the early return in the setter, so
            // construction marks nothing as modified.
            SystemRank = data.GetRank();
            // Without a loader, DynamicData stays unset and no change handler is attached.
            if (dynamicDataLoader != null)
            {
                this.DynamicData = new PartChoiceDynamicDataViewModel(dynamicDataLoader);
                this.DynamicData.PropertyChanged += this.DynamicDataOnPropertyChanged;
            }
        }
    }
}
