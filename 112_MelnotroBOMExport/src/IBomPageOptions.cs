namespace Melnotro.BOM.Export
{
    /// <summary>
    /// Page options for printing exported document (available only for BOM documents that support printing).
    /// </summary>
    public interface IBomPageOptions
    {
        /// <summary>
        /// Indicates whether output is centered horizontally on the page.
        /// </summary>
        bool CenterHorizontal { get; set; }

        /// <summary>
        /// Indicates whether output is centered vertically on the page.
        /// </summary>
        bool CenterVertical { get; set; }

        /// <summary>
        /// Output scale to use if <see cref="PrintScaleMode"/> is set to <see cref="PrintScaleMode.Standard"/>.
        /// </summary>
        double PrintScale { get; set; }

        /// <summary>
        /// X correction of printing, in percent.
        /// </summary>
        double XCorrection { get; set; }

        /// <summary>
        /// Y correction of printing, in percent.
        /// </summary>
        double YCorrection { get; set; }

        /// <summary>
        /// The scale mode to be used while printing BOM document.
        /// </summary>
        PrintScaleMode PrintScaleMode { get; set; }

        /// <summary>
        /// The print kind to be used while printing BOM document.
        /// </summary>
        PrintKind PrintKind { get; set; }

        /// <summary>
        /// The print left static offset value in milimeters.
        /// </summary>
        int LeftOffset { get; set; }

        /// <summary>
        /// The print top static offset value in milimeters.
        /// </summary>
        int TopOffset { get; set; }

        /// <summary>
        /// The border size value in milimeters.
        /// </summary>
        /// <remarks>
        /// Set to '-1' value if border must be ignored while printing.
        /// </remarks>
        int BorderSize { get; set; }

        /// <summary>
        /// Indicates whether printing should be in landscape or portrait mode.
        /// </summary>
        Orientation Orientation { get; set; }

        /// <summary>
        /// The paper length in milimeters.
        /// </summary>
        int PaperLength { get; set; }

        /// <summary>
        /// The paper width in milimeters.
        /// </summary>
        int PaperWidth { get; set; }

        /// <summary>
        /// The index of the paper source member to use when printing.
        /// </summary>
        int PaperSource { get; set; }

        /// <summary>
        /// The printed document scale in percent.
        /// </summary>
        int Scale { get; set; }

        /// <summary>
        /// The print quality type of the current printer.
        /// </summary>
        PrintQuality PrintQuality { get; set; }

        /// <summary>
        /// The max irregularity number.
        /// </summary>
        int MediaType { get; set; }

        /// <summary>
        /// The print method for color printers.
        /// </summary>
        int DitherType { get; set; }

        /// <summary>
        /// The name of the respectful paper size member to use when printing e.g. A4-210x297mm.
        /// </summary>
        /// <remarks>
        /// Page size is enumerated at Printers.dll type library.
        /// Also custom page size can be declared manually.
        /// </remarks>
        string PaperKind { get; set; }

        /// <summary>
        /// The index of paper size member to use when printing.
        /// </summary>
        int PaperIndex { get; set; }

        /// <summary>
        /// Indicates whether printer supports any of the pre-defined paper sizes or not.
        /// </summary>
        bool PaperIndexUnknown { get; set; }

        /// <summary>
        /// Indicates whether to output in shared color mode or not.
        /// </summary>
        bool SkipColorCheck { get; set; }
    }

    /// <summary>
    /// Printed document orientation.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Portrait orientation.
        /// </summary>
        Portrait = 0,

        /// <summary>
        /// Landscape orientation.
        /// </summary>
        Landscape = 1,
    }

    /// <summary>
    /// Document print kind.
    /// </summary>
    public enum PrintKind
    {
        /// <summary>
        /// Full color print.
        /// </summary>
        FullColor = 0,

        /// <summary>
        /// Grey scale print.
        /// </summary>
        GrayScale = 1,

        /// <summary>
        /// Black and white print.
        /// </summary>
        Monochrome = 2,

        // Names used by the spreadsheet exporters for the same kinds.
        Color = FullColor,
        Grayscale = GrayScale,
        ColorReproduce = GrayScale,
        BlackAndWhite = Monochrome,
        // Names the output jobs give to the same kinds.
        WYPIWYF = FullColor,
        WYPIWYS = GrayScale,
        PartialCurrentSheet = Monochrome,
    }

    /// <summary>
    /// Document print quality.
    /// </summary>
    public enum PrintQuality
    {
        /// <summary>
        /// Draft print quality.
        /// </summary>
        Draft = 0,
        /// <summary>
        /// Low print quality.
        /// </summary>
        Low = 1,
        /// <summary>
        /// Medium print quality.
        /// </summary>
        Medium = 2,
        /// <summary>
        /// High print quality.
        /// </summary>
        High = 3,
    }

    /// <summary>
    /// Printed document scale mode.
    /// </summary>
    public enum PrintScaleMode
    {
        /// <summary>
        /// Standard print scale mode.
        /// </summary>
        Standard = 0,
        /// <summary>
        /// Full print scale mode.
        /// </summary>
        Extents = 1,
        /// <summary>
        /// Print specified in extends scale mode.
        /// </summary>
        FitPageWidth = 2,

        // Names used by the exporters and the output job for the same modes.
        Percent = Standard,
        Custom = Standard,
        Scaled = Standard,
        SpecificSize = Extents,
        FitToPage = Extents,
        Fit = Extents,
        Default = Extents,
        PageWidth = FitPageWidth,
        FitToWidth = FitPageWidth,
    }
}
