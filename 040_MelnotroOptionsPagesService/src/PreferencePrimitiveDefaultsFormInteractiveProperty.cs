using System.Windows.Forms;
using System.Windows.Forms.Integration;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.Implementation.Preferences.UI
{
    /// <summary>
    /// The Preferences dialog form of a WPF primitive defaults page. The dialog's calls go to the
    /// view's data context (when it is an IOptionsPage) and to the page's actions.
    /// </summary>
    public class PreferencePrimitiveDefaultsFormInteractiveProperty : DXP.OptionsForm
    {
        private readonly IOptionPageActions optionPageActions;
        private readonly IOptionsPage page;

        public PreferencePrimitiveDefaultsFormInteractiveProperty(System.Windows.Controls.UserControl view, IOptionPageActions optionPageActions)
        {
            this.optionPageActions = optionPageActions;
            page = view.DataContext as IOptionsPage;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = view });
        }

        public override bool GetModified()
        {
            return optionPageActions.GetIsModified() || (page?.GetModified() ?? base.GetModified());
        }

        public override void PostEditControls()
        {
            page?.PostEditControls();
            optionPageActions.Apply();
            base.PostEditControls();
        }

        public override void SetDefaultState()
        {
            optionPageActions.ResetToDefault();
            page?.SetDefaultState();
            base.SetDefaultState();
        }
    }
}
