using System;
using System.Collections.Generic;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks;
using MELMELIA.SchematicViewer.BusinessLayer.Search;
using MELMELIA.SchematicViewer.BusinessLayer.UserFeedback;

namespace MELMELIA.SchematicViewer
{
    /// <summary>A search whose results the tool strip steps through and counts.</summary>
    internal interface INavigationDisplayer
    {
        event EventHandler ResultsFound;
        int NumSearchResults { get; }
        int SearchProgress { get; }
        bool SelectNext();
        bool SelectPrevious();
        void ResetSearch(bool removeHighlight);
    }

    /// <summary>The tool the mouse works with in the PDF view.</summary>
    public enum PdfTool
    {
        None,
        Hand,
        SelectText,
        ZoomIn,
        ZoomOut,
    }

    /// <summary>How pages are laid out in the PDF view.</summary>
    public enum PageDisplay
    {
        Single,
        SingleContinuous,
        Facing,
        FacingContinuous,
    }
}

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    /// <summary>The program that wrote a PDF; only Melnotro output carries bookmarks and annotations that locate devices.</summary>
    public enum PdfCreator
    {
        Unknown,
        Melnotro,
    }

    /// <summary>The netlist and schematic files of the project's boards, as the viewer queries them.</summary>
    public interface IBoardQueryController
    {
        bool SchematicsAvailable { get; }
        event EventHandler<PdfInformationUpdatedEventArgs> PdfInformationUpdated;
        IEnumerable<DeviceDescriptor> GetDeviceDescriptors(string boardName);
        IEnumerable<DeviceDescriptor> GetManualDeviceDescriptors(string boardName);
        IEnumerable<NetDescriptor> GetNetDecriptors(string boardName);
        IEnumerable<PinDescriptor> GetPinDescriptors(string boardName);
        IEnumerable<(string boardName, List<SchematicFile> schematicFiles)> GetBoardsWithSchematicFiles();
        IEnumerable<SchematicFile> GetSchematicInformation(string board);
        bool HasSchematic(string boardName);
        bool IsThreeOrFewerPinDevice(DeviceDescriptor device);
        void SetSchematicInformation(string board, IEnumerable<SchematicFile> schematicFiles);
        IEnumerable<PinDescriptor> GetNetPins(NetDescriptor net);
    }

    public interface ISchematicViewerAvailability
    {
        bool IsAvailable();
        bool IsAvailable(string boardName);
    }

    public interface ISchematicConfigurationController
    {
        event EventHandler<PdfInformationUpdatedEventArgs> SchematicBoardRefreshRequested;
        void UpdateFileInformation(string board, IEnumerable<SchematicFile> schematicFiles, bool refreshViewer);
    }

    /// <summary>Opens the schematic viewer window and shows boards, devices, pins and nets in it.</summary>
    public interface ISchematicDisplayController
    {
        event EventHandler Activated;
        bool IsActivated { get; }
        bool SchematicViewerAvailable();
        bool SchematicViewerAvailable(string boardName);
        void DisplayInSchematicViewer(string boardName);
        void DisplayInSchematicViewer(IDescriptor descriptor);
        bool HasSchematic(string boardName);
        void NetlistModified(string boardName);
        void SchematicPdfsModified(string boardName, IEnumerable<MelmeliaFile> newPaths);
        void ReloadSchematics(string boardName);
        bool ShowAndEnsureVisible();
        void ShowDefaultSchematic();
        void RenameBoard(string newName, string oldName);
        void DisplayNewFilesInSchematicViewer(string boardName, List<MelmeliaFile> schematicFiles, IEnumerable<string> devices);
    }

    internal interface ISchematicViewerSettingsController
    {
        ISearchOverrideSettings SearchOverrideSettings { get; }
        int TextSearchHighlightColour { get; set; }
        int NetlistSearchHighlightColour { get; set; }
        int PinSearchHighlightColour { get; set; }
        MELMELIA.Controls.IBannerDisplaySettings BannerDisplaySettings { get; set; }
        void RenameBoard(string oldBoardName, string newBoardName);
    }

    /// <summary>Search positions the user fixed by hand for devices the automatic search places wrongly.</summary>
    internal interface ISearchOverrideSettings
    {
        void AddSearchOverride(SearchOverride searchOverride);
        IEnumerable<SearchOverride> GetOverrides(IDescriptor descriptor);
        bool OverridesEnabled { get; }
    }

    /// <summary>One board's schematic PDFs in the viewer.</summary>
    internal interface ISchematicViewerController : IHasKey
    {
        string BoardName { get; set; }
        IEnumerable<MelmeliaFile> SchematicFiles { get; set; }
        MergedPdfInfo PdfInfo { get; set; }
    }

    /// <summary>The view the searches work on: its words, bookmarks and highlighting.</summary>
    internal interface IPdfSearcher
    {
        int NumSearchResults { get; set; }
        int SearchProgress { get; set; }
        WordCollection Words { get; }
        BookmarkParseResult BookmarkParseResult { get; }
        MergedPdfInfo MergedPdfInfo { get; }
        bool SelectNextMatch(SearchParameters searchParameters, bool searchUp);
        void SelectNetlistSearchResult(SearchResult result, bool forceMove);
        void ClearSearchResultHighlights();
        (double width, double height) GetPageDimensions(int pageNum);
    }

    internal interface IPdfViewer
    {
        int PageNumber { get; set; }
        int PageCount { get; }
        double ZoomLevel { get; set; }
        PdfTool CursorTool { get; set; }
        PageDisplay PageDisplay { get; set; }
        MergedPdfInfo MergedPdfInfo { get; }
    }

    internal interface IBookmarkReader
    {
        BookmarkParseResult Parse(pdftron.PDF.Bookmark firstBookmark, CancellationToken cancelToken);
    }
}

namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing
{
    public interface IPdfAnnotationParser
    {
        bool HasRequiredAnnotations(string filePath);
        IList<PdfAnnotationResult> ExtractAnnotationFields(string filePath);
    }
}

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    /// <summary>What kind of netlist element a search result belongs to.</summary>
    public enum DescriptorType
    {
        Board,
        Device,
        Pin,
        Net,
    }

    /// <summary>How a search text is matched against the words of the PDF.</summary>
    public enum SearchType
    {
        WholeWord,
        StartsWith,
        Contains,
        MultiPart,
    }

    internal interface ISearchNavigator
    {
        SearchResult Current { get; }
        bool Next();
        bool Previous();
    }

    internal interface INetlistSearchController : INavigationDisplayer, MELMELIA.Controls.NetlistElement.INetlistElementController
    {
        IDescriptor SearchDescriptor { get; set; }
        string BoardName { get; set; }
        bool HasMelnotroBookmarks { get; }
        bool HasMatchingNetlistElement(string text);
    }
}

namespace MELMELIA.SchematicViewer.UserControls
{
    internal interface ITextSearchController : INavigationDisplayer
    {
        string Keyword { get; set; }
        bool CaseSensitive { get; set; }
        bool WholeWords { get; set; }
        int StartPage { get; set; }
    }
}

namespace MELMELIA.SchematicViewer.Logging
{
}

namespace MELMELIA.SchematicViewer.BusinessLayer.MelnotroIntegration
{
}

namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Annotations
{
}
