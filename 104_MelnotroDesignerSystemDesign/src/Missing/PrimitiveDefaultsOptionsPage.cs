// The entries of the primitive-defaults options page, written from its caller (PrimitiveDefaultsActions).
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    /// <summary>One primitive kind on the options page: caption, group and the adapter that edits its defaults.</summary>
    public class PrimitiveDefaultsItem : IPrimitiveDefaultsItem
    {
        private readonly string caption;
        private readonly string groupName;
        private readonly object primitive;

        public PrimitiveDefaultsItem(string caption, string groupName, object primitive)
        {
            this.caption = caption;
            this.groupName = groupName;
            this.primitive = primitive;
        }

        public string GetCaption() => caption;

        public string GetGroupName() => groupName;

        /// <summary>No icon is shipped for the entries.</summary>
        public string GetImageSource() => string.Empty;

        public object GetPrimitive() => primitive;

        public int GetUnitSystem() => 0;
    }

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
