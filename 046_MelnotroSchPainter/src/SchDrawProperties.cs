using Melnotro.GeometryMaker;
using Rt_Schematic;
using SCHInterfaces;
using System.Collections.Generic;
using System.Drawing;

namespace Melnotro.Sch.Painter
{
    public class SchDrawProperties
    {
        //Views colors

        /// <summary>
        /// Inherited from schematic preferences
        /// </summary>
        public Color SelectionColor { get; set; }

        /// <summary>
        /// Inherited from schematic preferences
        /// </summary>
        public bool DisplayStringsAsRotated { get; set; }

        /// <summary>
        /// Owner document if any, null otherwise
        /// </summary>
        public ISchDocument OwnerDocument { get; set; }

        /// <summary>
        /// Color of the document area on the side of the main sheet
        /// </summary>
        public Color DocumentAreaColor { get; set; }

        /// <summary>
        /// Document bounds
        /// </summary>
        public Rectangle DocumentOwnBoundingRectangle { get; set; }

        //Wires

        /// <summary>
        /// Wire Display
        /// </summary>
        public bool WireDisplay { get; set; }

        /// <summary>
        /// Bus Display
        /// </summary>
        public bool BusDisplay { get; set; }

        /// <summary>
        /// Wire connections
        /// </summary>
        public IConnectionsArray WireConnections { get; set; }

        /// <summary>
        /// Bus connections
        /// </summary>
        public IConnectionsArray BusConnections { get; set; }

        /// <summary>
        /// Color of auto juctions
        /// </summary>
        public Color WireAutoJunctionsColor { get; set; }

        /// <summary>
        /// Color of auto juctions
        /// </summary>
        public Color BusAutoJunctionsColor { get; set; }

        /// <summary>
        /// Draw wire junction radius in pixels
        /// </summary>
        public int RadiusJunctionWire { get; set; }

        /// <summary>
        /// Draw bus junction radius in pixels
        /// </summary>
        public int RadiusJunctionBus { get; set; }

        //Highlights

        /// <summary>
        /// First selected object in selection list
        /// </summary>
        public IGraphicalObject FirstSelectedObj { get; set; }

        public bool IsInEditorView { get; set; }

        //Filters

        public bool DocumentIsMasked { get; set; }
        public bool DocumentIsDimmed { get; set; }
        public int AFDimLevel { get; set; }
        public int PhysicalViewDimLevel { get; set; }

        public bool MarkManualParameters { get; set; }

        //pin display
        public bool ShowPinDesignator { get; set; }

        /// <summary>
        /// Keyed by object reference; entries are added by DrawObjectInfo.GetObjectInfo and are not
        /// removed there.
        /// </summary>
        public Dictionary<IGraphicalObject, DrawObjectInfo> DrawObjectsCache { get; set; } = new Dictionary<IGraphicalObject, DrawObjectInfo>();

        public Dictionary<int, FontInfo> FontCache { get; set; } = new Dictionary<int, FontInfo>();
    }
}
