/*
 * Holds print and page settings with defaults: fit-to-page scaling, centred both ways, portrait
 * orientation, an "A4" paper kind, medium print quality and correction factors of 1.0.
 * BomExportConfiguration copies these values property by property through IBomPageOptions, so a
 * setting added here is copied only if it is also declared on that interface with a setter.
 */
namespace Melnotro.BOM.Export
{
  internal sealed class PageOptions : IBomPageOptions
  {
    public PrintKind PrintKind { get; set; }

    public PrintScaleMode PrintScaleMode { get; set; } = PrintScaleMode.FitToPage;

    public bool CenterHorizontal { get; set; } = true;

    public bool CenterVertical { get; set; } = true;

    public int BorderSize { get; set; } = 5000000;

    public double PrintScale { get; set; } = 1.0;

    public int LeftOffset { get; set; }

    public int TopOffset { get; set; }

    public Orientation Orientation { get; set; } = Orientation.Portrait;

    public int PaperLength { get; set; } = 1000;

    public int PaperWidth { get; set; } = 1000;

    public int PaperSource { get; set; } = 7;

    public int Scale { get; set; } = 100;

    public PrintQuality PrintQuality { get; set; } = PrintQuality.Medium;

    public int MediaType { get; set; } = 1;

    public int DitherType { get; set; } = 10;

    public string PaperKind { get; set; } = "A4";

    public int PaperIndex { get; set; } = 9;

    public bool PaperIndexUnknown { get; set; }

    public double XCorrection { get; set; } = 1.0;

    public double YCorrection { get; set; } = 1.0;

    public bool SkipColorCheck { get; set; }
  }
}
