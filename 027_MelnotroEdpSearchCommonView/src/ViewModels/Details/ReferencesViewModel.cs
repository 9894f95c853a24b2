/*
 * Loader for a part's list of references. It fills the References collection and supplies the text
 * to show when there are none.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class ReferencesViewModel : LoaderViewModelBase<IList<ReferenceViewModel>>
    {
        private Func<bool> isManagedOffline;

        public ObservableCollectionEx<ReferenceViewModel> References { get; } =
            new ObservableCollectionEx<ReferenceViewModel>();

        public ReferencesViewModel(Func<Task<IList<ReferenceViewModel>>> resultTaskCreator, Func<bool> isManagedOffline) : base(resultTaskCreator)
        {
            this.isManagedOffline = isManagedOffline;
        }

        protected override void OnLoaded(IList<ReferenceViewModel> result)
        {
            // Change events are suppressed while the list is cleared and refilled; a single
            // notification for References follows the block, so the view refreshes once.
            using (this.References.DeclareSuppressChangeEventsBlock())
            {
                References.Clear();
                References.AddRange(result);
                HasResult = References.Count > 0;
            }
            OnPropertyChanged(nameof(References));
        }
        
        public string NoResultText
        {
            // Evaluated on every read, so the message follows the current answer of the offline
            // callback.
            get { return isManagedOffline() ? Constants.ManagedOfflineText : "No references"; }
        }
    }
}
