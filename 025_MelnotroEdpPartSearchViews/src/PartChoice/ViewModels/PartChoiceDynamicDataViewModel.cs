/*
 * Holds the lazily created loading task for one part-choice row. When the base loader reports a
 * result, it stores it in Data. Data's change notification is the single event that
 * PartChoiceViewModelBase listens to before refreshing the row's displayed fields.
 */
namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    using System;
    using System.Threading.Tasks;

    using Melnotro.Edp.Search.Common.View.ViewModels;

    public class PartChoiceDynamicDataViewModel : LoaderViewModelBase<PartChoiceDynamicDataItem>
    {
        private PartChoiceDynamicDataItem data;

        public PartChoiceDynamicDataItem Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.Set(ref this.data, value, nameof(this.Data));
            }
        }

        public PartChoiceDynamicDataViewModel(Lazy<Task<PartChoiceDynamicDataItem>> resultTaskCreator)
            : base(resultTaskCreator)
        {
        }

        protected override void OnLoaded(PartChoiceDynamicDataItem result)
        {
            // Assigning through the property rather than the field raises the Data change event
            // the owning row reacts to; a null result is stored and announced like any other.
            this.Data = result;
        }
    }
}
