/*
 * Part-choice row backed by a vault PartChoice record. Its rank lives in that record, so rank
 * edits write straight into the object the owning list later saves. Create builds a row from the
 * record and, when given a loader, wires up dynamic data. ToModel projects the record to its
 * manufacturer and part number.
 */
namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    using System;
    using System.Threading.Tasks;

    using Melnotro.Controls.Wpf;
    using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
    using Melnotro.Edp.PartSearch.Interfaces.Models;

    /// <summary>
    /// PartChoice view model based on SearchDB (vault based) web service, DesignItemID as key, and direct SCC info.
    /// </summary>
    public class PartChoiceViewModel_VaultBased : PartChoiceViewModelBase
    {
        public PartChoice Data { get; private set; }

        protected override int SystemRank
        {
            get
            {
                return this.Data.Rank;
            }

            set
            {
                // Mutates the shared PartChoice, the same object the list collects into its update
                // request.
                this.Data.Rank = value;

                // those properties based on Rank or SystemRank should be notified to change manually
                this.OnPropertyChanged(nameof(this.Priority));
                // The owning list listens for this name to trigger a save.
                this.OnPropertyChanged(nameof(this.SystemRank));
                this.OnPropertyChanged(nameof(this.CanClearRank));
            }
        }

        public static PartChoiceViewModel_VaultBased Create(PartChoice data, Lazy<Task<PartChoiceDynamicDataItem>> dynamicDataLoader)
        {
            // Data must be assigned before SystemRank, whose setter writes into Data. Because no
            // list handler is attached yet, this initial rank raises no save.
            var result = new PartChoiceViewModel_VaultBased()
                            {
                                Data = data,
                                ManufacturerName = data.Manufacturer,
                                MPN = data.PartNumber,
                                Description = data.Description,
                                SystemRank = data.Rank,
                            };

            // Without a loader the row keeps only its stored fields, and StartLoadingDynamicData
            // does nothing.
            if (dynamicDataLoader != null)
            {
                result.DynamicData = new PartChoiceDynamicDataViewModel(dynamicDataLoader);
                result.DynamicData.PropertyChanged += result.DynamicDataOnPropertyChanged;
            }

            return result;
        }

        public PartChoiceModel ToModel()
        {
            // Only manufacturer and part number are carried; rank and ids are dropped.
            return new PartChoiceModel
                    {
                        Manufacturer     = Data.Manufacturer,
                        PartNumber       = Data.PartNumber
                    };
        }
    }
}
