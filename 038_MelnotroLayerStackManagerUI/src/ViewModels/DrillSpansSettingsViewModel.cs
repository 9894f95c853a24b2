/*
 * Backs the Back Drills page of a document settings dialog, giving its view id, display name, main
 * view name, grid settings key and the document's layer schema. Grid settings live under a path
 * that joins the parent dialog's settings base path with DrillSpans. The parent must therefore be
 * a DocumentSettingsDialogViewModel, or the cast in CreateGridSettingsProvider throws.
 */
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.UI.Services;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DrillSpansSettingsViewModel : DocumentViewChildViewModelBase, IMainSettingsChildViewModel
    {
        public const string CViewId = "DrillSpansSettings";
        public const string CViewDisplayName = "Back Drills";

        public DrillSpansSettingsViewModel(DocumentViewModelBase documentViewModel)
            : base(documentViewModel)
        { }

        public override string ViewId => CViewId;
        public string AssociatedMainViewName => "DrillSpans";
        public override string ViewDisplayName => CViewDisplayName;
        public string GrigSettingsKey => @"DrillSpansGrid";

        public Melnotro.ExtensibleLibraries.ITypeMetadataProvider LayerSchema => ((IStackupDocument)Document).LayerSchema;

        protected override IEntityGridSettingsIdProvider CreateGridSettingsProvider()
        {
            return new LayerGridSettingsIdProvider(ViewModelPath.Combine(((DocumentSettingsDialogViewModel)ParentViewModel).SettingsBasePath, "DrillSpans"));
        }
    }
}
