/*
 * Supplies promotion state and learn-more links for the component search view. Each ShowMore key
 * has the form context, an optional '?', then a panel. The shared static LearnMore365Command
 * passes the key to OpenLearnMore, which splits it and opens the learn-more page.
 * UpdatePromotionInfo reads the owner's current category context to decide whether additional
 * promotion menu items are shown.
 */
using System;
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ComponentSearchPromotionViewModel : NotifyPropertyChangedBase
    {
        private readonly ComponentSearchViewModel componentSearchViewModel;
        private bool showAdditionalPromotionMenuItems;
        private bool showFiltersPromotion;

        public static string FiltersPanelShowMoreKey => "component-libraries?components-panel-filter";
        public static string PartChoicesShowMoreKey => "component-libraries#supplychain?components-panel-part-choices";
        public static string WhereUsedShowMoreKey => "component-libraries#whereused?components-panel-where-used";
        public static string CompareShowMoreKey => "component-libraries?components-panel-compare";
        public static string HistoryShowMoreKey => "component-libraries#history?components-panel-history";
        public static string CloneShowMoreKey => "component-libraries?components-panel-clone";

        /// <summary>
        /// Static, so one command instance is shared by every view model, and it receives the key
        /// string as its command parameter.
        /// </summary>
        public static ICommand LearnMore365Command { get; } = new RelayCommand<string>(OpenLearnMore);

        public bool ShowAdditionalPromotionMenuItems
        {
            get => showAdditionalPromotionMenuItems;
            set => Set(ref showAdditionalPromotionMenuItems, value);
        }

        public bool ShowFiltersPromotion
        {
            get => showFiltersPromotion;
            set => Set(ref showFiltersPromotion, value);
        }

        public ComponentSearchPromotionViewModel(ComponentSearchViewModel componentSearchViewModel)
        {
            this.componentSearchViewModel = componentSearchViewModel;
        }

        public void UpdatePromotionInfo()
        {
            // CurrentCategoryContext must be set before calling; the items show only for an
            // unmanaged context whose search source is not the server models source and which is
            // in a non-models search mode.
            ShowAdditionalPromotionMenuItems = !componentSearchViewModel.CurrentCategoryContext.IsManaged &&
                                               !componentSearchViewModel.CurrentCategoryContext.SearchContextViewModel.IsServerModelsSource &&
                                               componentSearchViewModel.CurrentCategoryContext.SearchContextViewModel.IsNotModelsSearchMode;
        }

        private static void OpenLearnMore(object urlParameters)
        {
            var url = urlParameters?.ToString();
            var learnMoreContextKey = string.Empty;
            var learnMoreUrlContextPanel = string.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                var urlContext = url.Split('?');
                // For example "component-libraries#whereused?components-panel-where-used" gives
                // context "component-libraries#whereused" and panel "components-panel-where-used";
                // a key with no '?' or more than one is used whole as the context, with an empty
                // panel.
                if (urlContext.Length == 2)
                {
                    learnMoreContextKey = urlContext[0];
                    learnMoreUrlContextPanel = urlContext[1];
                }
                else
                {
                    learnMoreContextKey = url;
                }
            }
            // A null or empty parameter reaches here with both parts empty.
            DXP.Utils.OpenA365LearnMorePage(learnMoreContextKey, learnMoreUrlContextPanel);
        }
    }
}
