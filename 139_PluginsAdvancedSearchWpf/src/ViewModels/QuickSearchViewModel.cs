/*
 * Backs a quick search box: the bound SearchText is raised through the SearchRequested event when
 * SearchTextEnteredCommand executes, and whether the command can execute is decided by the
 * optional SearchEnabled callback.
 */
namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    using System;
    using System.Windows.Input;
    using Melnotro.Controls.Wpf;
    using VaultExplorer.Common.Interfaces;
    using VaultExplorer.Common.Utils;

    public class QuickSearchViewModel : NotifyPropertyChangedBase, IView
    {
        #region Fields

        private string searchText;
        #endregion

        /// <summary>
        /// Receives the current SearchText, which may be null or empty; nothing is raised without
        /// subscribers.
        /// </summary>
        public event Action<string> SearchRequested;

        #region Public constructors

        public QuickSearchViewModel()
        {
            this.SearchTextEnteredCommand = new RelayCommand<object>(this.DoStartSearch, this.CanStartSearch);
        }

        #endregion

        #region Public properties

        public ICommand SearchTextEnteredCommand { get; }

        /// <summary>
        /// Optional gate for the command; when left null, searching is always allowed.
        /// </summary>
        public Func<bool> SearchEnabled { get; set; }

        public string SearchText
        {
            get
            {
                return this.searchText;
            }

            set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.Set(ref this.searchText, value, nameof(this.SearchText));
            }
        }

        public object ViewContent { get; set; }

        #endregion


        /// <summary>
        /// The delegate is copied to a local before it is tested and called, so the null check and
        /// the call use the same value.
        /// </summary>
        private bool CanStartSearch(object obj)
        {
            var f = this.SearchEnabled;
            return f == null || f();
        }

        private void DoStartSearch(object obj)
        {
            this.SearchRequested?.Invoke(this.SearchText);
        }
    }
}
