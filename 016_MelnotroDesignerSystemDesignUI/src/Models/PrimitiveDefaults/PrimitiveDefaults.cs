using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using EntryType = Rt_SystemDesign.EntryType;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults
{
    /// <summary>The defaults a new primitive of each kind gets in a document.</summary>
    public class DocumentDefault
    {
        /// <summary>True when these defaults are kept for later sessions (saved), not only for the current one.</summary>
        public bool IsPermanent { get; set; }

        public PrimitiveDefaultModule Module { get; set; } = new PrimitiveDefaultModule();
        public PrimitiveDefaultModuleEntry ModuleEntry { get; set; } = new PrimitiveDefaultModuleEntry();
        public PrimitiveDefaultFunctionalBlock FunctionalBlock { get; set; } = new PrimitiveDefaultFunctionalBlock();
        public PrimitiveDefaultDirectConnection DirectConnection { get; set; } = new PrimitiveDefaultDirectConnection();
        public PrimitiveDefaultWireConnection WireConnection { get; set; } = new PrimitiveDefaultWireConnection();
        public PrimitiveDefaultCableConnection CableConnection { get; set; } = new PrimitiveDefaultCableConnection();
        public PrimitiveDefaultHarnessConnection HarnessConnection { get; set; } = new PrimitiveDefaultHarnessConnection();
        public PrimitiveDefaultPowerPort PowerPort { get; set; } = new PrimitiveDefaultPowerPort();
        public PrimitiveDefaultCircle Circle { get; set; } = new PrimitiveDefaultCircle();
        public PrimitiveDefaultLine Line { get; set; } = new PrimitiveDefaultLine();
        public PrimitiveDefaultRectangle Rectangle { get; set; } = new PrimitiveDefaultRectangle();
        public PrimitiveDefaultPicture Picture { get; set; } = new PrimitiveDefaultPicture();
        public PrimitiveDefaultText Text { get; set; } = new PrimitiveDefaultText();
        public PrimitiveDefaultNote Note { get; set; } = new PrimitiveDefaultNote();
        public PrimitiveDefaultArc Arc { get; set; } = new PrimitiveDefaultArc();
        public PrimitiveDefaultRegion Region { get; set; } = new PrimitiveDefaultRegion();
    }

    /// <summary>Defaults of a linked property label (designator, title) of a primitive.</summary>
    public class PrimitiveDefaultLinkedProperty
    {
        public string Pattern { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool LockPropertyValue { get; set; }
        public bool ShowPropertyName { get; set; }
        public FontStyle FontStyle { get; set; } = new FontStyle();

        /// <summary>A copy to start the defaults mapping from; the font style is copied by the map.</summary>
        public PrimitiveDefaultLinkedProperty Clone() => (PrimitiveDefaultLinkedProperty)MemberwiseClone();
    }

    /// <summary>A line style with the dash and thickness presets it may choose from.</summary>
    public abstract class PrimitiveDefaultLineStyled
    {
        public LineStyle LineStyle { get; set; } = new LineStyle();
        public LineDashPatternPreset[] LineDashPatterns { get; set; } = new LineDashPatternPreset[0];
        public LineThicknessPreset[] LineThicknesses { get; set; } = new LineThicknessPreset[0];
    }

    public abstract class PrimitiveDefaultConnectionBase : PrimitiveDefaultLineStyled, IPrimitiveDefaultConnection
    {
        public PrimitiveDefaultLinkedProperty Designator { get; set; } = new PrimitiveDefaultLinkedProperty();
    }

    public class PrimitiveDefaultModule
    {
        public PrimitiveDefaultLinkedProperty Designator { get; set; } = new PrimitiveDefaultLinkedProperty();
        public PrimitiveDefaultLinkedProperty Title { get; set; } = new PrimitiveDefaultLinkedProperty();
        public bool UseDocumentFont { get; set; }
        public LineStyle BorderStyle { get; set; } = new LineStyle();
        public LineDashPatternPreset[] BorderLineDashPatterns { get; set; } = new LineDashPatternPreset[0];
        public LineThicknessPreset[] BorderLineThicknesses { get; set; } = new LineThicknessPreset[0];
        public Color FillStyle { get; set; } = Colors.White;
        public Size Size { get; set; }
    }

    public class PrimitiveDefaultModuleEntry : PrimitiveDefaultLineStyled
    {
        public PrimitiveDefaultLinkedProperty Designator { get; set; } = new PrimitiveDefaultLinkedProperty();
        public EntryType EntryType { get; set; }
        public Color FillStyle { get; set; } = Colors.White;
        public bool IsSystem { get; set; }
    }

    public class PrimitiveDefaultFunctionalBlock
    {
        public Size Size { get; set; }
        public LineStyle LineStyle { get; set; } = new LineStyle();
        public Color FillStyle { get; set; } = Colors.White;
    }

    public class PrimitiveDefaultDirectConnection : PrimitiveDefaultConnectionBase { }

    public class PrimitiveDefaultWireConnection : PrimitiveDefaultConnectionBase { }

    public class PrimitiveDefaultCableConnection : PrimitiveDefaultConnectionBase { }

    public class PrimitiveDefaultHarnessConnection : PrimitiveDefaultConnectionBase { }

    public class PrimitiveDefaultPowerPort
    {
        public PrimitiveDefaultLinkedProperty Designator { get; set; } = new PrimitiveDefaultLinkedProperty();
        public LineStyle LineStyle { get; set; } = new LineStyle();
    }

    public class PrimitiveDefaultLine : PrimitiveDefaultLineStyled { }

    public class PrimitiveDefaultArc : PrimitiveDefaultLineStyled { }

    public class PrimitiveDefaultCircle : PrimitiveDefaultLineStyled
    {
        public Color FillStyle { get; set; } = Colors.Transparent;
    }

    public class PrimitiveDefaultRectangle : PrimitiveDefaultLineStyled
    {
        public Color FillStyle { get; set; } = Colors.Transparent;
    }

    public class PrimitiveDefaultRegion : PrimitiveDefaultLineStyled
    {
        public Color FillStyle { get; set; } = Colors.Transparent;
    }

    public class PrimitiveDefaultPicture
    {
        public double Height { get; set; }
        public double Width { get; set; }
        public bool MaintainAspectRatio { get; set; } = true;
        public int Rotation { get; set; }
    }

    public class PrimitiveDefaultText
    {
        public bool UseDocumentFont { get; set; } = true;
        public bool ClipTextToBounds { get; set; }
        public FontStyle FontStyle { get; set; } = new FontStyle();
        public int Rotation { get; set; }
        public int HorizontalAlignment { get; set; }
        public int VerticalAlignment { get; set; }
    }

    public class PrimitiveDefaultNote
    {
        public string Title { get; set; }
        public bool TitleVisible { get; set; } = true;
        public FontStyle TitleFontStyle { get; set; } = new FontStyle();
        public bool TitleUseDocumentFont { get; set; } = true;
        public FontStyle ElementFontStyle { get; set; } = new FontStyle();
        public bool ElementUseDocumentFont { get; set; } = true;
        public double ElementHorizontalSpacing { get; set; }
        public double ElementVerticalSpacing { get; set; }
        public List<PrimitiveDefaultNoteElement> Elements { get; set; } = new List<PrimitiveDefaultNoteElement>();
    }

    public class PrimitiveDefaultNoteElement
    {
        public int Identity { get; set; }
        public string Number { get; set; }
        public string Text { get; set; }
        public int BorderStyle { get; set; }
    }
}
