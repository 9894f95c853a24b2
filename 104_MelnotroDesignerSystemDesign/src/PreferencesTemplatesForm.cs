using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SdDrawing.Implementation.Preferences
{
    /// <summary>The System Designer preferences (kept for the session).</summary>
    [Export(typeof(IPreferencesService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PreferencesService : IPreferencesService
    {
        public string DocumentTemplatesLocation { get; set; }
    }
}

namespace Melnotro.Designer.SdDrawing.Implementation.Preferences.UI
{
    /// <summary>
    /// The "Drawing Templates" preferences page: the folder the sheet templates are offered from.
    /// </summary>
    public class PreferencesTemplatesForm : DXP.OptionsForm
    {
        private readonly IPreferencesService preferencesService;
        private readonly TextBox locationTextBox = new TextBox { Dock = DockStyle.Top };

        public PreferencesTemplatesForm(IComponentCompositionService compositionService)
        {
            preferencesService = compositionService.Resolve<IPreferencesService>();
            Text = "Drawing Templates";
            Controls.Add(locationTextBox);
            Controls.Add(new Label { Text = "Templates location", Dock = DockStyle.Top });
            SetDefaultState();
            locationTextBox.TextChanged += (s, e) => SetModified();
        }

        public override void SetDefaultState()
        {
            locationTextBox.Text = preferencesService.DocumentTemplatesLocation ?? string.Empty;
            base.SetDefaultState();
        }

        public override void PostEditControls()
        {
            preferencesService.DocumentTemplatesLocation = locationTextBox.Text;
            base.PostEditControls();
        }
    }
}
