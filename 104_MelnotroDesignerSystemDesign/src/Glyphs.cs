// Glyph sets, rotation helpers and built-in style ids the System Design renderers use.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph
{
    /// <summary>The glyphs of one kind, by value; geometries are drawn in a 10x10 box and scaled to the target rect.</summary>
    public class GlyphSet<T> where T : struct
    {
        private readonly Dictionary<T, Glyph<T>> glyphs = new Dictionary<T, Glyph<T>>();

        public GlyphSet<T> Add(T type, string pathData)
        {
            var geometry = System.Windows.Media.Geometry.Parse(pathData);
            geometry.Freeze();
            glyphs[type] = new Glyph<T>(type, geometry);
            return this;
        }

        public Glyph<T> GetGlyph(T type) => glyphs[type];
    }

    /// <summary>The symbols of entry ends, power ports and connection ends.</summary>
    public static class Glyphs
    {
        private const string Arrow = "M0,0 L10,5 L0,10 Z";
        private const string Notch = "M0,0 L10,0 L10,10 L0,10 L5,5 Z";

        public static readonly GlyphSet<ModuleEntryGlyph> ModuleEntry = new GlyphSet<ModuleEntryGlyph>()
            .Add(ModuleEntryGlyph.Male, Arrow)
            .Add(ModuleEntryGlyph.Female, Notch)
            .Add(ModuleEntryGlyph.OpenEnd, "M0,0 L10,5 L0,10");

        public static readonly GlyphSet<PowerPortGlyph> PowerPort = new GlyphSet<PowerPortGlyph>()
            .Add(PowerPortGlyph.Circle, "M0,5 A5,5 0 1 1 10,5 A5,5 0 1 1 0,5 Z");

        public static readonly GlyphSet<ConnectionGlyph> Connection = new GlyphSet<ConnectionGlyph>()
            .Add(ConnectionGlyph.Male, Arrow)
            .Add(ConnectionGlyph.Female, Notch);
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board
{
    /// <summary>Angles of quarter-turn rotations as the view draws them.</summary>
    public static class RotationHelper
    {
        /// <summary>The counter-clockwise angle in degrees (Ccw90 gives 90).</summary>
        public static double GetViewRotationValue(this OrthogonalRotation rotation)
        {
            switch (rotation)
            {
                case OrthogonalRotation.Ccw90:
                    return 90;
                case OrthogonalRotation.Ccw180:
                    return 180;
                case OrthogonalRotation.Ccw270:
                    return 270;
                default:
                    return 0;
            }
        }
    }

    /// <summary>Rotation values of a picture (pictures use the quarter-turn rotations).</summary>
    public static class PictureRotation
    {
        public const OrthogonalRotation None = OrthogonalRotation.Ccw0;
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles
{
    /// <summary>Ids of the built-in thickness presets (see <see cref="LineStyleDefaults"/>).</summary>
    public enum BuiltInLineThickness
    {
        Thin = 0,
        Small = 1,
        Thick = 2
    }

    /// <summary>Ids of the built-in dash pattern presets (see <see cref="LineStyleDefaults"/>).</summary>
    public enum BuiltInLineStyle
    {
        Solid = 0,
        Dashed = 1,
        Phantom = 2,
        Chain = 3,
        Center = 4,
        Stitch = 5
    }
}
