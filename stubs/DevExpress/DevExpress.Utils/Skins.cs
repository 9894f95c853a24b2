// Stand-in for DevExpress.Skins (WinForms): named skins per product, each a table of colours and elements.
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using DevExpress.LookAndFeel;

namespace DevExpress.Skins
{
    public partial class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();

        private readonly List<Assembly> assemblies = new List<Assembly>();
        private readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();

        public IList<Assembly> RegisteredAssemblies => assemblies;

        public void RegisterAssembly(Assembly assembly)
        {
            if (!assemblies.Contains(assembly))
                assemblies.Add(assembly);
        }

        /// <summary>The skin of one product (common, editors, grid, tab) under a skin name; made empty on first use.</summary>
        internal Skin GetSkin(string product, UserLookAndFeel lookAndFeel)
        {
            string key = (lookAndFeel?.SkinName ?? string.Empty) + "/" + product;
            if (!skins.TryGetValue(key, out Skin skin))
                skins[key] = skin = new Skin();
            return skin;
        }
    }

    public class SkinColors
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color this[string name]
        {
            get => GetColor(name);
            set => colors[name] = value;
        }

        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.Empty;
    }

    public class SkinColor
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public class SkinElement
    {
        public SkinColor Color { get; } = new SkinColor();
    }

    public class Skin
    {
        private readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        public SkinColors Colors { get; } = new SkinColors();

        public SkinElement this[string name]
        {
            get
            {
                if (!elements.TryGetValue(name, out SkinElement e))
                    elements[name] = e = new SkinElement();
                return e;
            }
        }
    }

    public static class CommonColors
    {
        public const string WindowText = "WindowText", HighlightText = "HighlightText", Highlight = "Highlight",
            Control = "Control", DisabledText = "DisabledText", DisabledControl = "DisabledControl",
            HideSelection = "HideSelection", ReadOnly = "ReadOnly";
    }

    public static class CommonSkins
    {
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => SkinManager.Default.GetSkin("Common", lookAndFeel);
    }

    public static class EditorsSkins
    {
        public const string SkinTextBox = "TextBox";
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => SkinManager.Default.GetSkin("Editors", lookAndFeel);
    }

    public static class GridSkins
    {
        public const string SkinHeader = "Header", SkinGridRow = "GridRow", SkinGridLine = "GridLine";
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => SkinManager.Default.GetSkin("Grid", lookAndFeel);
    }

    public static class TabSkins
    {
        public const string SkinTabPane = "TabPane";
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => SkinManager.Default.GetSkin("Tab", lookAndFeel);
    }
}
