/*
 * Configures the schematic primitive-defaults page. It loads the SCH property provider, reports
 * mils instead of the base's millimetres, and hides property groups per primitive. Unlike the PCB
 * page, it hands the base a PrimitiveDefaultsSCHStateAdapter, so the Designator and Comment
 * override flags are read from schematic preferences and written back to them.
 */
using System.Collections.Generic;

using Rt_Schematic;

using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.DataModel;
using Melnotro.Designer.InteractiveProperties.Views;
using Melnotro.OptionsPages.Service.Behaviors;

namespace Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults
{
    public class PrimitiveDefaultsOptionsSCHProvider : PrimitiveDefaultsProvider
    {
        public const string SchServerName = "SCH";
        
        public const string Part = "Component";
        public const string NoErc = "No ERC";
        public const string BusEntry = "Bus Entry";

        public PrimitiveDefaultsOptionsSCHProvider()
            : base(
                SchServerName,
                "DefPrimitives",
                new PrimitiveDefaultsSCHStateAdapter(SchServerName),
                "SchPrefsForm_DefPrimitives") { }

        protected override void LoadLibraries()
        {
            // Loads the property provider for the SCH document kind before the page is built.
            PropertyProviderManager.GetProviderByDocumentKind(SchServerName);
        }

        public override MeasurementSystem DefaultMeasurementSystem => MeasurementSystem.Mils;

        public override IEnumerable<IBehavior> GetBehaviors(BaseViewModel viewModel)
        {
            // The hide list has one description without a primitive name, followed by
            // Component-specific and No ERC-specific ones.
            var hidePrimitive = new[]
            {
                new HidePropertyGroupDescription("X", "Y", "X2", "Y2", "Rotation", "Locked", "Vertices", "Entries",
                    "EntryCollectionViewModel", "IsVisibleVaultSource", "Source", "FileName", "FullPath", "SymbolType"),
                new HidePropertyGroupDescription(Part, new[] { "IsMirrored", "Mode", "PartInformation", "Pins",
                    "IsVisibleComponentLibrary", "DesignItemId", "SourceLibraryName" }),
                new HidePropertyGroupDescription(NoErc, new[] { "SuppressAll" })
            };

            var contextPrimitive = new[]
            {
                new HidePropertyGroupDescription(BusEntry, new[] { "X", "Y", "X2", "Y2" })
            };
            // The Bus Entry description goes in a separate second array rather than with the hide
            // list; what the behavior does with it is defined in BaseHidePropertyGroupBehavior.
            yield return new BaseHidePropertyGroupBehavior(viewModel, hidePrimitive, contextPrimitive);
        }
    }
}
