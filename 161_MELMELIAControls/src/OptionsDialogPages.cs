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
        Localisation
    };
}
