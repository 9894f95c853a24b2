// The entries of the primitive-defaults options page (used by PrimitiveDefaultsActions).
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using RT_ClientServerInterface;
using PrimitiveDefaultsItem = DXP.PrimitiveDefaultsItem;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public partial class DefaultPrimitivesOptionsPageParams
    {
        /// <summary>Takes the defaults and builds one entry per primitive kind that edits them.</summary>
        public void Init(DocumentDefault defaults)
        {
            documentDefault = defaults;
            primitiveDefaultsItems = new List<IPrimitiveDefaultsItem>
            {
                new PrimitiveDefaultsItem("Module", "System Design", new PrimitiveDefaultsModuleAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Module Entry", "System Design", new PrimitiveDefaultsModuleEntryAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Direct Connection", "Connections", new PrimitiveDefaultsDirectConnectionAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Wire Connection", "Connections", new PrimitiveDefaultsWireConnectionAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Cable Connection", "Connections", new PrimitiveDefaultsCableConnectionAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Harness Connection", "Connections", new PrimitveDefaultsHarnessConnectionAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Line", "Graphics", new PrimitiveDefaultsLineAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Rectangle", "Graphics", new PrimitiveDefaultsRectangleAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Circle", "Graphics", new PrimitiveDefaultsCircleAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Arc", "Graphics", new PrimitiveDefaultsArcAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Region", "Graphics", new PrimitiveDefaultsRegionAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Picture", "Graphics", new PrimitiveDefaultsPictureAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Text", "Graphics", new PrimitiveDefaultsTextAdapter(defaults, this)),
                new PrimitiveDefaultsItem("Note", "Graphics", new PrimitiveDefaultsNoteAdapter(defaults, this))
            }.ToArray();
        }
    }
}
