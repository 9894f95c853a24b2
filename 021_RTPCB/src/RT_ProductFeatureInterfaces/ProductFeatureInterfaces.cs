/*
 * Declares COM interfaces that report product feature switches. IProductFeatures hands out five
 * grouped interfaces: system, library migrator, schematic, component and part search, and PCB.
 * Each group answers with one-byte bool flags, and the schematic group also returns two int sheet
 * sizes. Callers reach a flag in two steps, first fetching its group and then calling the flag
 * method on it.
 */
namespace RT_ProductFeatureInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A7CEAD35-D0CA-467A-95A8-7DA5D24B1C7A")]
    public interface IComponentAndPartSearchFeatures
    {
        /// <summary>
        /// I1 makes each flag a single byte instead of the runtime's wider default bool form. Every
        /// flag method in these interfaces carries it, so the implementer must return a one-byte
        /// bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsPlaceDefaultCommand();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSimplifiedMode();
        [return: MarshalAs(UnmanagedType.I1)]
        bool BatchComponentEditor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PartRequest();
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("4D930AF4-1A37-4A43-B25F-4B5A143536C0")]
    public interface ILibraryMigratorFeatures
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool ModelsOnlyMode();
    }

    [Guid("34A37AAE-83F9-41B7-921C-7E4636B25F4F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCBFeatures
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool RigidFlexAdditionalLayers();
    }

    /// <summary>
    /// The five getters are vtable slots in this order. Adding a group must go at the end to keep
    /// the existing slots in place.
    /// </summary>
    [ComVisible(true), Guid("7D0E90CB-D576-49E4-954E-394D2DE81A3D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProductFeatures
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        ISystemFeatures GetSystemFeatures();
        [return: MarshalAs(UnmanagedType.Interface)]
        ILibraryMigratorFeatures GetLibraryMigratorFeatures();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchematicFeatures GetSchematicFeatures();
        [return: MarshalAs(UnmanagedType.Interface)]
        IComponentAndPartSearchFeatures GetComponentAndPartSearchFeatures();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCBFeatures GetPCBFeatures();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true), Guid("6CC62BAE-7D42-40A5-8221-09DD0A5CD6B0")]
    public interface ISchematicFeatures
    {
        /// <summary>
        /// These two return plain 32-bit ints. With no MarshalAs they use default int marshaling,
        /// unlike the flag methods.
        /// </summary>
        int SchLibSheetSizeX();
        int SchLibSheetSizeY();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DialogsInInteractiveProcesses();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PauseInteractiveProcesses();
        [return: MarshalAs(UnmanagedType.I1)]
        bool UseNewRouter();
    }

    /// <summary>
    /// Method order fixes the vtable slots, so any new flag must be appended after Melnotro365.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("78A7F60A-5517-4727-A2C6-98DB11223F74")]
    public interface ISystemFeatures
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSystemLevelDesign();
        [return: MarshalAs(UnmanagedType.I1)]
        bool FPGADesign();
        [return: MarshalAs(UnmanagedType.I1)]
        bool EmbeddedDesign();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObsoleteButSupportedFileTypes();
        [return: MarshalAs(UnmanagedType.I1)]
        bool OnlyManagedProjects();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Melnotro365();
    }
}
