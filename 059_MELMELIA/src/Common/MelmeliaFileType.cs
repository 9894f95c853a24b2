namespace MELMELIA.Common
{
    public enum MelmeliaFileType
    {
        /// <summary>
        /// Unknown is first, so it is the default (zero) value.
        /// </summary>
        Unknown,
        // The application framework's (055) name for Unknown.
        Undefined = Unknown,
        // The save-as files' (055) name for a file of any kind the user adds.
        Custom = Unknown,
        Circuit,
        BSDL,
        Device,
        Include,
        Module,
        Board,
        PDD,
        NetList,
        Mcd,
        Pinmap,
        Bom,
        Package,
        LDD,
        PDF,
        ExternalDll,
        ExternalHardwareFile,
        Project,
        Library,
        ImageFile,
        Design,
        Source,
        Layout,
        MelnotroPcbDoc,
        BoardRelative,
        ParameterisedDeviceCode,

        // Names the file dialogs use for the values above
        XJEasePreamble = Circuit,
        XJEaseInclude = Include,
        XJE = Board,
        // The library file preview's (066) name for an XJE file.
        Xje = Board,
        ICT = Device,
        Code = Module,
        XJEaseTest = PDD,
        Bsdl = BSDL,
        Pdf = PDF,
        Schematic = PDF,
        SchematicPdf = PDF,
        SchematicDocument = PDF,
        MelmeliaProject = Project,
        None = Unknown,
        Pdd = PDD,
        IncludePDD = PDD,
        FileTypePdd = PDD,
        Ldd = LDD,
        Logic = LDD,
        Netlist = NetList,
        McdFile = Mcd,
        pkg = Package,
        BsdlCustomCellPackage = Package,
        BoardTestPackage = Package,
        // The absolute-paths check's (055) name for the pack (.xjp) file.
        PackFile = Package,
        XjeBoard = Board,
        ProjectFile = Project,
        ApiBinary = ExternalDll,
        ExternalConfig = ExternalHardwareFile,
        Xjrunner_Image = ImageFile,
        MessageBoxImage = ImageFile,
        // The find-in-files names (161): circuit code, BSDL, test device (PDD), part data (LDD) and XJEase library files.
        JTAGFile = Circuit,
        BSDLFile = BSDL,
        TestDevice = PDD,
        PartData = LDD,
        ElementLibrary = Library,
        // The BSDL library dialogs' (057) names for the BSDL files they read and add.
        BsdlFile = BSDL,
        LOCAL_FILE = BSDL,
        // The project saver's (055) names: the project's preamble (of the type the preamble, 146's Project, gives
        // its own file), the XJEase modules the project includes, its test device, BOM, schematic, BSDL and JTAG
        // package files.
        File_ProjectXJEase = ProjectFile,
        File_DrivenAsset = Module,
        File_ProjectDevice = Device,
        File_Bom = Bom,
        File_Schematic = Schematic,
        File_Bsdl = BSDL,
        File_JtagPackage = Package,
    }
}
