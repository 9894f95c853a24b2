/*
 * Loads manufacturer parts through the lazily started task handed to the base loader. In OnLoaded
 * it orders them by priority and wraps each one in a ManufacturerPartViewModel for binding.
 * HasResult is recomputed after every load, and the empty-state text depends on the offline check
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views.Helpers;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ManufacturerPartsViewModel : LoaderViewModelBase<List<ManufacturerPart>>
    {
        private readonly Func<bool> isManagedOffline;
        private List<ManufacturerPartViewModel> items;
        
        public ManufacturerPartsViewModel(Lazy<Task<List<ManufacturerPart>>> lazyResultTask, Func<bool> isManagedOffline)
            : base(lazyResultTask)
        {
            this.isManagedOffline = isManagedOffline;
        }
        
        public List<ManufacturerPartViewModel> Items
        {
            get => items;
            set => Set(ref items, value);
        }

        public string NoResultText
        {
            get
            {
                // The check is called on every read, so the text follows the offline state at the
                // moment it is read.
                var isOffline = isManagedOffline.Invoke();

                return isOffline
                    ? "Data is not available in offline mode"
                    : "No part choices";
            }
        }

        protected override void OnLoaded(List<ManufacturerPart> result)
        {
            // A null result leaves Items unchanged, so HasResult then reflects any earlier list
            // instead of being forced to false.
            if (result != null)
            {
                var manufacturerParts = ManufacturerPartPriorityHelper.OrderByPriority(result);
                Items = manufacturerParts.Select(mp => new ManufacturerPartViewModel(mp)).ToList();
            }

            HasResult = Items != null && Items.Any();
        }
    }
}
