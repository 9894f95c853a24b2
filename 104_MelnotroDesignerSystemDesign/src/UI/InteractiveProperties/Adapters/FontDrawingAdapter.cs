/*
 * Presents a document item's font as getters and setters for a property panel. Getters read from
 * the host when it is an IFontStyleHolder and otherwise fall back to defaults: Times New Roman,
 * size 14, a transparent colour and no decorations. Each setter returns early when the value
 * equals the getter's result. Otherwise it builds a new font style from the current font, with one
 * aspect replaced by FontStyleConverter, and applies it through a property-change command on the
 * host. The colour setter instead queues font, colour and invalidation commands and executes them
 * together.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public class FontDrawingAdapter : ChangeableObjectAdapter, IFontDrawingPrimitive
    {
        /// <summary>
        /// A shared instance with no host and a null document; FontStyleHolder is null for it, so
        /// its getters return only defaults.
        /// </summary>
        public static FontDrawingAdapter EmptyAdapter { get; } = new FontDrawingAdapter();
        private readonly DrawingDocumentItem host;

        private FontDrawingAdapter() : base(null)
        {
        }

        /// <summary>
        /// documentItem must not be null, because its Document is read for the base constructor.
        /// </summary>
        public FontDrawingAdapter(DrawingDocumentItem documentItem) : base(documentItem.Document)
        {
            host = documentItem;
        }

        /// <summary>
        /// This is null when the host does not implement IFontStyleHolder, which sends every getter
        /// to its default.
        /// </summary>
        public IFontStyleHolder FontStyleHolder
        {
            get { return host as IFontStyleHolder; }
        }

        public string GetFontName()
        {
            return FontStyleHolder?.Font?.FamilyName ?? "Times New Roman";
        }

        public void SetFontName(string value)
        {
            // The comparison includes the default. For example, setting "Times New Roman" on a
            // holder with no font returns here without a command.
            if (value == GetFontName())
                return;

            var fontStyle = FontStyleConverter.ConvertFrom(FontStyleHolder?.Font, fontFamilyName: value);
            this.ExecutePropertyChangeCommand(host, x => ((IFontStyleHolder)x).Font, fontStyle);
        }

        public double GetFontSize()
        {
            return FontStyleHolder?.Font?.Size ?? 14d;
        }

        public void SetFontSize(double value)
        {
            if (value == GetFontSize())
                return;

            var fontStyle = FontStyleConverter.ConvertFrom(FontStyleHolder?.Font, fontSize: value);
            this.ExecutePropertyChangeCommand(host, x => ((IFontStyleHolder)x).Font, fontStyle);
        }

        public uint GetFontColor()
        {
            // A missing holder or colour is reported as transparent, packed into a uint by
            // ColorConverter.
            return ColorConverter.ConvertTo(FontStyleHolder?.Color ?? System.Windows.Media.Colors.Transparent);
        }

        public void SetFontColor(uint value)
        {
            if (value == GetFontColor())
                return;

            // The colour is folded into the new font style, and that style's Color is also written
            // to the holder's own Color below.
            var fontStyle = FontStyleConverter.ConvertFrom(FontStyleHolder?.Font, color: value);

            // The three commands are only queued on CommandBuilder here; ExecuteContext runs them
            // after all are added.
            CommandBuilder.AddPropertyChangeCommand(host, item => ((IFontStyleHolder)item).Font, fontStyle);
            CommandBuilder.AddPropertyChangeCommand(host, item => ((IFontStyleHolder)item).Color, fontStyle.Color);
            CommandBuilder.AddInvalidateVisualCommand(host);
            CommandBuilder.ExecuteContext();
        }

        public bool GetFontBold()
        {
            // A missing holder or font reads as not bold.
            return FontStyleHolder?.Font?.Decorations.HasFlag(FontDecorationFlags.Bold) ?? false;
        }

        public void SetFontBold(bool value)
        {
            if (value == GetFontBold())
                return;

            // Only Bold is set on the decoration change; Italic, StrikeOut and Underline stay
            // null.
            var fontStyle = FontStyleConverter.ConvertFrom(FontStyleHolder?.Font, decoration: new FontDecorationAdapter { Bold = value });
            this.ExecutePropertyChangeCommand(host, x => ((IFontStyleHolder)x).Font, fontStyle);
        }

        public bool GetFontItalic()
        {
            return FontStyleHolder?.Font?.Decorations.HasFlag(FontDecorationFlags.Italic) ?? false;
        }

        public void SetFontItalic(bool value)
        {
            if (value == GetFontItalic())
                return;

            var fontStyle = FontStyleConverter.ConvertFrom(FontStyleHolder?.Font, decoration: new FontDecorationAdapter { Italic = value });
            this.ExecutePropertyChangeCommand(host, x => ((IFontStyleHolder)x).Font, fontStyle);
        }

        public bool GetFontStrikeOut()
        {
            return FontStyleHolder?.Font?.Decorations.HasFlag(FontDecorationFlags.Strikeout) ?? false;
        }

        public void SetFontStrikeOut(bool value)
        {
            if (value == GetFontStrikeOut())
                return;

            var fontStyle = FontStyleConverter.ConvertFrom(FontStyleHolder?.Font, decoration: new FontDecorationAdapter { StrikeOut = value });
            this.ExecutePropertyChangeCommand(host, x => ((IFontStyleHolder)x).Font, fontStyle);
        }

        public bool GetFontUnderline()
        {
            return FontStyleHolder?.Font?.Decorations.HasFlag(FontDecorationFlags.Underline) ?? false;
        }

        public void SetFontUnderline(bool value)
        {
            if (value == GetFontUnderline())
                return;

            var fontStyle = FontStyleConverter.ConvertFrom(FontStyleHolder?.Font, decoration: new FontDecorationAdapter { Underline = value });
            this.ExecutePropertyChangeCommand(host, x => ((IFontStyleHolder)x).Font, fontStyle);
        }
    }
}
