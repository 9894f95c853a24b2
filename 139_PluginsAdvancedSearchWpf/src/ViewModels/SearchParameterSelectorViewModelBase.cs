/*
 * Adds a replaceable observable list of candidate values of the parameter's type; it starts as an
 * empty collection, and replacing the whole collection raises change notification.
 */
namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    using System.Collections.ObjectModel;

    public class SearchParameterSelectorViewModelBase<T> : SearchParameterViewModelBase<T>
    {

        #region Fields

        private ObservableCollection<T> candidateValues = new ObservableCollection<T>();

        #endregion

        #region Public properties

        public ObservableCollection<T> CandidateValues
        {
            get
            {
                return this.candidateValues;
            }
            set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.Set(ref this.candidateValues, value, nameof(this.CandidateValues));
            }
        }

        #endregion
    }
}
