/*
 * Holds what a painter needs during a paint: settings, the geometry maker, the font manager,
 * server preferences, the wire manager, the hot-spot factory, the target geometry groups and the
 * draw properties. Init fills these from the schematic server module. CloneWithNewGroup makes a
 * copy that sends drawing to another group while sharing every other reference, including Settings
 * and DrawProperties.
 */
using Melnotro.GeometryMaker;
using Rt_Schematic;
using SCH;
using SCHInterfaces;

namespace Melnotro.Sch.Painter
{
    public class SchPainterContext : ISchPainterContext
    {
        public SchPainterSettings Settings { get; set; }

        public I2DGeometryMaker Graphics { get; set; }

        public ISch_FontManager FontManager { get; set; }

        public IPreferences Preferences { get; set; }

        public IWirerManager WireManager { get; set; }

        public IHotSpotArrayFactory HotSpotArrayFactory { get; set; }

        public IGeometryGroupContext DrawGroup { get; set; }

        public IGeometryGroupContext TransparentBackGroup { get; set; }

        public SchDrawProperties DrawProperties { get; set; }

        public void Init(IHotSpotArrayFactory hotSpotArrayFactory, ISch_FontManager fontManager = null)
        {
            Settings = new SchPainterSettings();

            var schServer = GlobalVars.GetSchServerModule();
            
            // An explicitly passed font manager is used first; otherwise the server's is used
            // through a direct cast, which throws if the server lacks that interface. Preferences
            // and WireManager use as, so they become null instead of throwing.
            FontManager = fontManager ?? ((ISch_ServerInterface)schServer).GetState_FontManager();

            Preferences = schServer as IPreferences;

            WireManager = schServer as IWirerManager;
            
            // Must come after the FontManager assignment, because the system font ids are
            // requested from it.
            Settings.HorizontalSysFontId = FontManager.GetFontID(10, 0, false, false, false, false, "Times New Roman");
            Settings.VerticalSysFontId = FontManager.GetFontID(10, 90, false, false, false, false, "Times New Roman");

            Graphics = new Melnotro.GeometryMaker.GeometryMaker();
            Graphics.WorldTransform = Settings.DefaultDrawTransform;

            HotSpotArrayFactory = hotSpotArrayFactory;

            // A new SchDrawProperties also brings an empty DrawObjectsCache and FontCache.
            DrawProperties = new SchDrawProperties();
        }

        public ISchPainterContext CloneWithNewGroup(IGeometryGroupContext drawGroup)
        {
            return new SchPainterContext
            {
                FontManager = FontManager,
                Preferences = Preferences,
                WireManager = WireManager,
                Settings = Settings,
                Graphics = Graphics,
                HotSpotArrayFactory = HotSpotArrayFactory,
                DrawGroup = drawGroup,
                TransparentBackGroup = TransparentBackGroup,
                DrawProperties = DrawProperties
            };
        }
    }
}
