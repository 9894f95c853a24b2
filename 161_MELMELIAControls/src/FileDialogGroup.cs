/*
 * Two enumerations: the file types a dialog can be asked for, ranging from all files through
 * project, library, data and archive formats, and a small set of named dialog groups that includes
 * None.
 */
namespace MELMELIA.Controls
{
    public enum FileDialogType
    {
        /// <summary>
        /// As the first member, AllFiles is the default value of FileDialogType.
        /// </summary>
        AllFiles,
        AnalyserProject,
        Board,
        Bom,
        Circuit,
        CircuitInclude,
        CircuitPreamble,
        CSV,
        BSDL,
        BsdlLibrary,
        BST,
        DeveloperProject,
        Device,
        DeviceInclude,
        DFTAnalysisResults,
        ExportedTestOutput,
        HTML,
        Image,
        Ini,
        LDD,
        Log,
        Logic,
        Maintenance,
        MCD,
        Module,
        NetList,
        ODB,
        Package,
        Pinmap,
        PDD,
        PDF,
        Recording,
        RunnerProjectOld,
        SvfStapl,
        TextFile,
        UserDb,
        UserLibraryProject,
        Waveform,
        XJEaseCode,
        XJEaseLibrary,
        XJPack,
        XJPackProject,
        MelmeliaProject,
        Xml,
        Zip
    }

    public enum FileDialogGroup
    {
        BoardData,
        /// <summary>
        /// None is not the first member, so the default FileDialogGroup value is BoardData.
        /// </summary>
        None,
        Output,
        XJEase
    }
}
