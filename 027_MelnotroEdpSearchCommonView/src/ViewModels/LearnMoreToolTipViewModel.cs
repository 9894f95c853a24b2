/*
 * Exposes a static key string and a shared command that passes its string parameter, with a fixed
 * second string, to DXP.Utils.OpenA365LearnMorePage.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public class LearnMoreToolTipViewModel
    {
        public static string CloneShowMoreKey => "component-libraries";

        public static ICommand LearnMore365Command { get; } = new RelayCommand<string>(p =>
            {
                DXP.Utils.OpenA365LearnMorePage(p, "manufacturer-part-search");
            });
    }
}
