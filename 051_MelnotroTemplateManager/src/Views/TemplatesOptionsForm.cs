using System;
using Melnotro.TemplateManager.ViewModels;

namespace Melnotro.TemplateManager.Views
{
    /// <summary>
    /// The "Data Management - Templates" page of the host preferences. Its WPF view is not in the
    /// code base; the page drives the view model: loaded when shown, saved on OK/Apply.
    /// </summary>
    public class TemplatesOptionsForm : DXP.OptionsForm
    {
        private readonly TemplateManager templateManager;

        public TemplatesOptionsForm(TemplateManager templateManager)
        {
            this.templateManager = templateManager;
        }

        public TemplatesViewModel ViewModel { get; private set; }

        public void Initialize()
        {
            ViewModel = new TemplatesViewModel(templateManager);
            VisibleChanged += (s, e) =>
            {
                if (Visible)
                {
                    ViewModel.SetStateControls();
                    ViewModel.OnLoaded();
                }
            };
        }

        public override bool GetModified() => ViewModel.GetModified();

        public override void PostEditControls()
        {
            ViewModel.GetStateControls();
            base.PostEditControls();
        }

        public override void SetDefaultState()
        {
            ViewModel.SetDefaultState();
            base.SetDefaultState();
        }
    }
}
