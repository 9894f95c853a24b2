/*
 * Backs a collapsible A365 exposure panel. IsExpanded raises change notifications through the base
 * Set. The three commands forward to the sign-in, register and learn-more calls of one helper.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;

namespace Melnotro.Edp.PartSearch.Views.Common.A365Exposure
{
    public class A365ExposureViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Fetched once when the type is initialised, so every instance and command shares this
        /// helper.
        /// </summary>
        private static readonly IDxpHelper DxpHelper = ServiceFactory.Instance.GetDxpHelper();

        private bool isExpanded;

        public ICommand SignInCommand { get; }
        public ICommand RegisterCommand { get; }
        public ICommand LearnMoreCommand { get; }

        public bool IsExpanded
        {
            get => isExpanded;
            set => Set(ref isExpanded, value);
        }

        public A365ExposureViewModel()
        {
            SignInCommand = new SimpleCommand(() => DxpHelper.SignIn());
            RegisterCommand = new SimpleCommand(() => DxpHelper.RegisterToA365());
            LearnMoreCommand = new SimpleCommand(() => DxpHelper.LearnMoreAboutA365());
        }
    }
}
