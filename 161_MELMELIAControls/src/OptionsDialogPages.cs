namespace MELMELIA.Controls
{
    /// <summary>
    /// Pages of the options dialog that can be opened directly; None opens no particular page.
    /// </summary>
    public enum OptionsDialogPages
    {
        None,
        Interface,
        NetCategories,
        DeviceCategories,
        BomFields,
        Libraries,
        Projects,
        AutoTestList,
        XJEase,
        XJEaseCodeEditor,
        BsdlEditor,
        TestOutput,
        LogFileViewer,
        Hardware,
        AnalyserColours,
        LayoutViewer,
        BsdlLibrary,
        RunTests,
        Files,
        Localisation,

        // The pages' own names for the values above: the log viewer's and localisation's pages, and the
        // layout viewer's visual page.
        LogViewer = LogFileViewer,
        LocalisationOptions = Localisation,
        Visual = LayoutViewer,
    };
}
