using System.Windows.Forms;
using System.Windows.Forms.Integration;
using VaultExplorer.Common.RevisionAspects;

namespace VaultExplorer.Common.RevisionAspects
{
    /// <summary>
    /// A revision aspect's WPF view inside the WinForms control the explorer docks; the
    /// explorer's calls go to the aspect's view model.
    /// </summary>
    public abstract class BaseRevisionAspectWpfFormAdapter : UserControl
    {
        protected BaseRevisionAspectWpfFormAdapter(System.Windows.UIElement view, IRevisionAspect aspect)
        {
            Aspect = aspect;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = view });
        }

        public IRevisionAspect Aspect { get; }

        public void SetAspectName(string name) => Aspect.AspectName = name;

        public string GetAspectName() => Aspect.AspectName;

        public void SetRevisionDetailsFrame(IRevisionDetailsFrame frame) => Aspect.RevisionDetailsFrame = frame;

        public void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision) => Aspect.SetState(vault, item, revision);

        public string GetSummary() => Aspect.GetSummaryString();
    }
}

namespace VaultExplorer.Common.Wpf
{
    public class RevisionAspectAdapter : BaseRevisionAspectWpfFormAdapter, VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.IVEN_Broadcaster
    {
        /// <param name="newUiExperience">The aspect is shown in the explorer's newer (summary frame) layout.</param>
        public RevisionAspectAdapter(System.Windows.UIElement view, IRevisionAspect aspect, bool newUiExperience)
            : base(view, aspect)
        {
            NewUiExperience = newUiExperience;
        }

        public bool NewUiExperience { get; }

        /// <summary>Hands the aspect's notification to the explorer, through the frame the aspect is shown in.</summary>
        public void BroadcastNotification(object argNotification)
        {
            (Aspect.RevisionDetailsFrame as VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.INotificationTransmiter)?.TransmitToManager(argNotification);
        }

        /// <summary>The explorer's notification, for the aspect.</summary>
        public void ReceiveNotification(object argNotification)
        {
            (Aspect as ViewModels.RevisionAspectViewModelBase)?.ReceiveNotification(argNotification);
        }
    }
}
