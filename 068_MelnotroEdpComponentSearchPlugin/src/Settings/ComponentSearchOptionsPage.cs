using System.Windows.Forms;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.View;

namespace Melnotro.Edp.ComponentSearch.Plugin
{
    /// <summary>
    /// The Components panel page of the host's Preferences (the libraries the panel lists).
    /// </summary>
    public class ComponentSearchOptionsPage : DXP.OptionsPage
    {
        public ComponentSearchOptionsPage(ViewContainer viewContainer)
            : base(new ComponentSearchOptionsForm(viewContainer.Resolve<IComponentSearchOptionsManager>()))
        {
        }

        private sealed class ComponentSearchOptionsForm : DXP.OptionsForm
        {
            private readonly IComponentSearchOptionsManager optionsManager;
            private readonly CheckBox showPcbLibsAndModels = new CheckBox { Text = "Show PCB libraries and models", AutoSize = true, Dock = DockStyle.Top };

            public ComponentSearchOptionsForm(IComponentSearchOptionsManager optionsManager)
            {
                this.optionsManager = optionsManager;
                Controls.Add(showPcbLibsAndModels);
                showPcbLibsAndModels.Checked = optionsManager.LoadLibrariesSettings().ShowPcbLibsAndModels;
                showPcbLibsAndModels.CheckedChanged += (s, e) => SetModified();
            }

            public override void PostEditControls()
            {
                var settings = optionsManager.LoadLibrariesSettings();
                settings.ShowPcbLibsAndModels = showPcbLibsAndModels.Checked;
                optionsManager.SaveLibrariesSettings(settings);
                base.PostEditControls();
            }

            public override void SetDefaultState()
            {
                showPcbLibsAndModels.Checked = Interfaces.Settings.LibrariesSettings.Default.ShowPcbLibsAndModels;
                base.SetDefaultState();
            }
        }
    }
}
