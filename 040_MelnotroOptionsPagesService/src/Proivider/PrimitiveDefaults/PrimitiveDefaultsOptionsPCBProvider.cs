/*
 * Configures the PCB primitive-defaults options page: its page name, its help topic, the property
 * provider it loads before the page is built, and which properties stay hidden. It passes no state
 * adapter, so the base SetInitialState and ApplyChanges do nothing for this page, and it keeps the
 * base millimetre default.
 */
using System.Collections.Generic;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.DataModel;
using Melnotro.Designer.InteractiveProperties.Views;
using Melnotro.OptionsPages.Service.Behaviors;

namespace Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults
{
    public class PrimitiveDefaultsOptionsPCBProvider : PrimitiveDefaultsProvider
    {
        private const string ComponentPrimitive = "Component";
        
        public PrimitiveDefaultsOptionsPCBProvider()
            : base("PCB", "DefPrimitives", helpTopicName: "PCBOptionsForm_DefaultPrimitives") { }

        protected override void LoadLibraries()
        {
            // Only the call matters here: the returned provider is discarded, and the base GetPage
            // runs this method before it builds the view.
            PropertyProviderManager.GetProviderByDocumentKind("PCB");
        }

        public override IEnumerable<IBehavior> GetBehaviors(BaseViewModel viewModel)
        {
            var componentHideDescription = new[]
            {
                "Source", "IsVisibleComponentLibrary", "SourceLibReference", "SourceComponentLibrary",
                "IsVisibleVaultSource", "SourceDesignator", "SourceHierarchicalPath", "ChannelOffset", "Pattern",
                "SourceFootprintLibrary", "FootprintDescription", "Parameters", "Comment", "CommentText",
                "ShowComment", "DesignatorText", "ShowDesignator"
            };
            // One behavior gets three descriptions: a list with no primitive name, the Component
            // list above, and two Design View properties.
            yield return new BaseHidePropertyGroupBehavior(viewModel,
                new HidePropertyGroupDescription("X", "Y", "X2", "Y2", "Rotation", "Locked", "NetLength",
                    "NetClassName", "Net", "PolySegments", "ParentName", "ParentDesignator"),
                new HidePropertyGroupDescription(ComponentPrimitive, componentHideDescription),
                new HidePropertyGroupDescription("Design View", new[] { "Layers", "DefineViewPortCommand" }));
        }
    }
}
