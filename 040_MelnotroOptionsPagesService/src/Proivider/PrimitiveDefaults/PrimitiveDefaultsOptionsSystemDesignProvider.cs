/*
 * Configures the System Designer primitive-defaults page. It passes a null state adapter, so the
 * base SetInitialState and ApplyChanges do nothing. It also turns the tools panel off and keeps
 * the base millimetre default.
 */
using System.Collections.Generic;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.DataModel;
using Melnotro.Designer.InteractiveProperties.Views;
using Melnotro.OptionsPages.Service.Behaviors;

namespace Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults
{
    public class PrimitiveDefaultsOptionsSystemDesignProvider : PrimitiveDefaultsProvider
    {
        private const string SDDoc = "SdDoc";

        public PrimitiveDefaultsOptionsSystemDesignProvider()
            : base("SystemDesigner", "PrimitiveDefaults", null,
                  "SDOptionsForm_DefaultPrimitives")
        { }

        protected override void LoadLibraries()
        {
            // The document kind SdDoc differs from the server name SystemDesigner given to the
            // base constructor.
            PropertyProviderManager.GetProviderByDocumentKind(SDDoc);
        }

        public override bool IsToolsPanelVisible => false;

        public override IEnumerable<IBehavior> GetBehaviors(BaseViewModel viewModel)
        {
            // A single description with no primitive name, covering connection, geometry, text and
            // placement properties.
            yield return new BaseHidePropertyGroupBehavior(viewModel,
                new HidePropertyGroupDescription("Source", "SourceType", "Board", "FunctionalBlocks",
                    "ConnectionNets", "ConnectionEntries", "NumberOfConnections",
                    "ModuleTitlePositionDesc", "DesignatorPositionDesc", "Parameters", "Entries", "Width", "Height",
                    "NumberOfPins", "MatedParts", "Addresses", "EntryNumber",
                    "StartPointX", "StartPointY", "EndPointX", "EndPointY", "CenterPointX", "CenterPointY", "Rotation",
                    "Radius", "Text", "StartAngle", "EndAngle", "Segments", "Geometry"));
        }
    }
}
