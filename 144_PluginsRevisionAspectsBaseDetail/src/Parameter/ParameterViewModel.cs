using System.Collections.ObjectModel;
using VaultExplorer.Common.Licensing;
using VaultExplorer.Common.Wpf.ViewModels;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Parameter
{
    /// <summary>A parameter of the revision: its name and value.</summary>
    public class ParameterRow
    {
        public ParameterRow(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    /// <summary>
    /// The parameters aspect: the revision's parameters, those the vault holds back for licensed
    /// users only left out unless the signed-in user's licence allows them.
    /// </summary>
    public sealed class ParameterViewModel : RevisionAspectViewModelBase
    {
        private bool hideMessagePanel;

        public ObservableCollection<ParameterRow> Parameters { get; } = new ObservableCollection<ParameterRow>();

        public bool HideMessagePanel
        {
            get => hideMessagePanel;
            set => Set(ref hideMessagePanel, value);
        }

        public string MessagePanelDisplayText => Properties.Resources.Text_NoParameters;

        public override void SetState(IEDMS_Vault argVault, IULB_Item argItem, IULB_ItemRevision argRevision)
        {
            base.SetState(argVault, argItem, argRevision);
            Parameters.Clear();
            var count = argRevision?.GetParameterCount() ?? 0;
            for (var i = 0; i < count; i++)
            {
                var name = argRevision.GetParameterName(i);
                if (LicenseAccessibility.IsParameterAllowed(argVault, name))
                {
                    Parameters.Add(new ParameterRow(name, argRevision.GetParameterValue(i)));
                }
            }
            HideMessagePanel = Parameters.Count > 0;
            RevisionDetailsFrame?.SetOnSummaryFrame_UpdateAspectSummary(AspectName);
        }

        public override string GetSummaryString()
        {
            if (Revision == null)
            {
                return Properties.Resources.Text_Parameters;
            }
            return Parameters.Count == 0
                ? string.Format(Properties.Resources.Text_RevisionHasNoParameters, Revision.GetHRID())
                : string.Format(Properties.Resources.Text_ParametersOf, Parameters.Count, Revision.GetHRID());
        }
    }
}
