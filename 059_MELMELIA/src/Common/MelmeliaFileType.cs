namespace MELMELIA.Common
{
    public enum MelmeliaFileType
    {
        /// <summary>
        /// Unknown is first, so it is the default (zero) value.
        /// </summary>
        Unknown,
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
        ICT = Device,
        Code = Module,
        XJEaseTest = PDD,
        Bsdl = BSDL,
        Pdf = PDF,
        MelmeliaProject = Project,
        None = Unknown,
        Pdd = PDD,
        Ldd = LDD,
        Netlist = NetList,
        McdFile = Mcd,
        pkg = Package,
        BsdlCustomCellPackage = Package,
        BoardTestPackage = Package,
        XjeBoard = Board,
        ProjectFile = Project,
        ApiBinary = ExternalDll,
        ExternalConfig = ExternalHardwareFile,
        Xjrunner_Image = ImageFile,
    }
}
