/*
 * Panel view whose visibility handler calls UpdateControls, which marks the bound view model as
 * loading and queues its refresh on the UI dispatcher.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;

using Melnotro.Dxp.Classes.Wpf;

using Melnotro.VersionControl.Contracts.Interfaces;


namespace Melnotro.VersionControl.Wpf.Views
{
    /// <summary>
    /// Interaction logic for StorageManagerView.xaml
    /// </summary>
    public partial class StorageManagerView : UserControl, IVisibilityDependentPanel
    {
        #region Fields and Properties
        public IVisibilityHandler VisibilityHandler { get; private set; }
        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageManagerView" /> class.
        /// </summary>
        public StorageManagerView()
        {
            this.InitializeComponent();

            this.VisibilityHandler = new NotificationPanelVisibilityHandler(this.UpdateControls, false);
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Does nothing when DataContext is not an IRefreshingViewModel. BeginInvoke returns at
        /// once, and the refresh runs later at Loaded priority, which is below Render, so the
        /// loading state can be drawn first. The finally block clears IsLoading even if Refresh
        /// throws.
        /// </summary>
        private void UpdateControls()
        {
            var threadsafeRefreshable = this.DataContext as IRefreshingViewModel;

            if (threadsafeRefreshable != null)
            {
                threadsafeRefreshable.IsLoading = true;

                Action loadAction = delegate
                {
                    try
                    {
                        threadsafeRefreshable.Refresh(false);
                    }
                    finally
                    {
                        threadsafeRefreshable.IsLoading = false;
                    }
                };

                this.Dispatcher.BeginInvoke(loadAction, DispatcherPriority.Loaded);
            }
        }
        #endregion
    }
}
