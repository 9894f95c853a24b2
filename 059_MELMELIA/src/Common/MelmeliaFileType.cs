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
    }
}
