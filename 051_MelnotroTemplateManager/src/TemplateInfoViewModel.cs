using System;
using Melnotro.Controls.Wpf;
using Melnotro.TemplateManager.Common;
using RT_Workspace;

namespace Melnotro.TemplateManager
{
    /// <summary>Where a template lives.</summary>
    public enum TemplateLocation
    {
        Local,
        Server,
        Both
    }
}

namespace Melnotro.TemplateManager.Models
{
    internal class NsPlaceholder { }
}

namespace Melnotro.TemplateManager.ViewModels
{
    /// <summary>One row of the templates and defaults grids, made from a template info.</summary>
    public class TemplateInfoViewModel : NotifyPropertyChangedBase
    {
        private const string LocalLocationName = "Local";

        private readonly ITemplateInfo templateInfo;
        private bool isDefault;
        private string templatePath;
        private string locationName;

        public TemplateInfoViewModel(ITemplateInfo templateInfo)
        {
            this.templateInfo = templateInfo;
            Location = templateInfo.Source() == TTemplateSource.Server ? TemplateLocation.Server : TemplateLocation.Local;
            Kind = templateInfo.Kind();
            SubKind = templateInfo.SubKind();
            // Server entries get their display path once the vault folders are known.
            templatePath = Location == TemplateLocation.Local ? templateInfo.FullFileName() : string.Empty;
            locationName = Location == TemplateLocation.Local ? LocalLocationName : string.Empty;
        }

        public TemplateLocation Location { get; }
        public TTemplateKind Kind { get; }
        public string SubKind { get; }

        /// <summary>Position of the kind in the grid's group order; unlisted kinds go last.</summary>
        public int KindOrder
        {
            get
            {
                int index = Consts.SortingOrderKinds.IndexOf(Kind);
                return index < 0 ? int.MaxValue : index;
            }
        }

        public string TemplateName => templateInfo.DisplayName();
        public string Description => templateInfo.Description();
        public string VaultGUID => templateInfo.VaultGUID();
        public string ItemGUID => templateInfo.ItemGUID();
        public string ItemHRID => templateInfo.ItemHRID();
        public string RevisionGUID => templateInfo.ItemRevisionGUID();
        public string RevisionHRID => templateInfo.ItemRevisionHRID();
        public string RevisionStateGUID => templateInfo.ItemRevisionStateGUID();
        public string FolderGUID => templateInfo.FolderGUID();

        public string TemplatePath
        {
            get => templatePath;
            set => Set(ref templatePath, value, nameof(TemplatePath));
        }

        public string LocationName
        {
            get => locationName;
            set => Set(ref locationName, value, nameof(LocationName));
        }

        public bool IsDefault
        {
            get => isDefault;
            set => Set(ref isDefault, value, nameof(IsDefault));
        }

        public bool IsVaultConnected { get; set; }
        public string RevisionState { get; set; }
        public string RevisionStateHtmlColor { get; set; }

        public ITemplateInfo GetTemplateInfo() => templateInfo;
    }
}
