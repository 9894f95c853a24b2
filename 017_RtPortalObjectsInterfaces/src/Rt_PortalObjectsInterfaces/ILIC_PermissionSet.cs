/*
 * Declares the COM contract for a permission set: a set name, a family GUID string and a long run
 * of independent on/off flags, each written by its own Set call and read back by a matching Get
 * call. Native clients bind by vtable position because the interface derives from IUnknown. The
 * redeclared portal-object members fill slots 3 to 14, SetSetName and SetFamilyGUID take 15 and
 * 16, and the 61 flag setters run from 17 to 77. GetSetName and GetFamilyGUID take 78 and 79, and
 * the flag getters follow in the same flag order from 80 to 140.
 */
namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// The GUID is the interface ID that native callers request through QueryInterface.
    /// ComVisible(true) exposes this interface to COM even if the assembly's default hides its
    /// types.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.GuidAttribute("8A66C4EE-4417-4115-84A7-9F8B9ABB9587")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILIC_PermissionSet : Rt_PortalObjectsInterfaces.IPRT_Object, Rt_PortalObjectsInterfaces.IPortalObject
    {
        /// <summary>
        /// Replicate through GetOwnerGUID repeat base-interface members because interop lays out an
        /// IUnknown-based vtable only from the members declared here. Dropping them would shift
        /// SetCAM_Editor from slot 17 down to slot 5.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        /// <summary>
        /// Slot 4. The signature accepts any object that exposes IPortalObject as the target; it is
        /// up to the implementation whether it requires a particular concrete type.
        /// </summary>
        void CopyTo([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        /// <summary>
        /// Slot 5. The return value is pointer-sized, so its width follows the bitness of the
        /// process.
        /// </summary>
        System.IntPtr ObjectAddress();
        
        /// <summary>
        /// Slot 6. The returned BSTR is allocated by the implementation and freed by the marshaler
        /// once it has been converted to a managed string.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();

        /// <summary>
        /// Slots 7 and 8. The two timestamps pass as plain 8-byte doubles; the signature fixes no
        /// unit or epoch for them.
        /// </summary>
        void SetLastModifiedDate(double argValue);
        
        void SetLastRefreshed(double argValue);

        /// <summary>
        /// Slot 9. The GUID travels as BSTR text, not as a Guid struct, so marshaling applies no
        /// format check. Any string, including an empty one, reaches the implementation.
        /// </summary>
        void SetGUID([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetOwnerGUID([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        double GetLastModifiedDate();
        
        double GetLastRefreshed();
        
        /// <summary>
        /// Slots 11 to 14 repeat the getters in the same order as setters 7 to 10, so each of these
        /// getters sits four slots after its setter.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerGUID();

        /// <summary>
        /// Slot 15. The caller's side frees the incoming BSTR after the call, so an implementation
        /// that stores the name must keep its own copy.
        /// </summary>
        void SetSetName([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// Slot 16. A null managed string crosses as a null BSTR; the declaration does not say
        /// whether an implementation accepts it.
        /// </summary>
        void SetFamilyGUID([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// First flag setter, slot 17. The bool is marshaled as I1, a single byte, rather than the
        /// default four-byte BOOL, so the native parameter must be a one-byte type.
        /// </summary>
        void SetCAM_Editor([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetCAM_Viewer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// No method takes or returns more than one flag. Enabling several features therefore takes
        /// one cross-boundary call per flag, and each call can fail on its own.
        /// </summary>
        void SetCompiler_CHC([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetCompiler_Unified([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// PreserveSig is not set, so each native method returns an HRESULT. A failure code from
        /// any setter surfaces in managed code as an exception thrown by that call.
        /// </summary>
        void SetDMCU([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetDXP_Platform([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Setter slots rise by one per declaration. SetCAM_Editor is 17, so SetFMCU, the seventh
        /// flag, is 17 + 6 = 23.
        /// </summary>
        void SetFMCU([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetFPGA_Devices([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetFPGA_Synthesis([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetFPGA_Viewer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Slot 27. The hardware JTAG flag and SetSoft_Device_Jtag, which comes last at slot 77,
        /// are unrelated members, and each holds its own slot and value.
        /// </summary>
        void SetHard_Device_Jtag([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The MCU_ setters start here at slot 28 and continue through slot 58. The interface
        /// declares no member that sets the whole group at once.
        /// </summary>
        void SetMCU_56K_DSP_Freescale([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_68K_Freescale([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ARM_AnalogDevices([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ARM_Atmel([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ARM_OKI([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ARM_Philips([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ARM_STMicroelectronics([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ARM_Samsung([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ARM_Sharp([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Worked slot: this is the twenty-first flag, so its setter is slot 17 + 20 = 37 and its
        /// getter is 37 + 63 = 100. The gap of 63 is the 61 flag setters plus the two string
        /// getters that separate the blocks.
        /// </summary>
        void SetMCU_C166_Infineon([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ColdFire_Freescale([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_DragonBall_Freescale([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_M16C_M32C_Renesas([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_MIPS_AMD([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_MIPS_Atmel([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_MIPS_QuickLogic([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The vtable follows declaration position, not name. Re-sorting or regrouping these
        /// setters would renumber every slot after the first moved member, even though no signature
        /// changed.
        /// </summary>
        void SetMCU_MicroBlaze([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_NIOS([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_PICMicro_Microchip([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_PowerPC_AMCC([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_PowerPC_Freescale([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_PowerPC_IBM([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_PowerPC_Xilinx([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The interface declares no default value, so what a getter returns for a flag that was
        /// never set is up to the implementation.
        /// </summary>
        void SetMCU_R8C_Tiny_Renesas([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_ST10_STMicroelectronics([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The TSK setters take slots 53 to 57 in the order written here, which is not numeric
        /// order: 165, 3000, 51, 52, 80.
        /// </summary>
        void SetMCU_TSK165([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_TSK3000([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_TSK51([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_TSK52([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetMCU_TSK80([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Last MCU_ setter, slot 58. The MCU_ getters repeat this block in the same order, from
        /// slot 91 to slot 121.
        /// </summary>
        void SetMCU_TriCore_Infineon([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Separate PCAD and Cylelor flags exist for definer, layout, manufacturer and viewer, so
        /// each product line's tools are switched on independently.
        /// </summary>
        void SetPCAD_Definer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Slot 60. The four PCAD setters run from 59 to 62, just as the four Cylelor setters below
        /// run from 65 to 68.
        /// </summary>
        void SetPCAD_Layout([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetPCAD_Manufacturer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetPCAD_Viewer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The two Programmable_Device setters sit between the PCAD and Cylelor groups at slots 63
        /// and 64. Moving them next to other names would shift the Cylelor slots.
        /// </summary>
        void SetProgrammable_Device_Control([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetProgrammable_Device_Flow([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Slot 65. Its getter, GetCylelor_Definer, is slot 65 + 63 = 128.
        /// </summary>
        void SetCylelor_Definer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetCylelor_Layout([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetCylelor_Manufacturer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetCylelor_Viewer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// SIM_ and SI_ are distinct prefixes. SetSIM_Mixed, SetSIM_VHDL, SetSI_Layout and
        /// SetSI_Schematic take slots 69 to 72.
        /// </summary>
        void SetSIM_Mixed([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetSIM_VHDL([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetSI_Layout([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetSI_Schematic([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The three Schematic setters take slots 73 to 75, and SetSitus takes 76.
        /// </summary>
        void SetSchematic_Editor([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetSchematic_SoftDesign_Editor([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetSchematic_Viewer([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetSitus([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Last setter, slot 77. Appending a new flag after it would push GetSetName and every
        /// getter down by one, so new members belong after GetSoft_Device_Jtag, where existing
        /// slots stay put.
        /// </summary>
        void SetSoft_Device_Jtag([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Slot 78. A null BSTR returned by the implementation arrives as a null managed string,
        /// not as an empty one.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSetName();
        
        /// <summary>
        /// Slot 79. The text comes back exactly as the implementation returns it; no Guid parsing
        /// happens on the way.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFamilyGUID();
        
        /// <summary>
        /// First flag getter, slot 80 = 17 + 63. The native side writes one byte through its return
        /// pointer, and the marshaler maps zero to false and any nonzero byte to true.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCAM_Editor();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCAM_Viewer();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCompiler_CHC();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCompiler_Unified();
        
        /// <summary>
        /// Fifth flag, slot 84. Its matching setter, SetDMCU, is slot 21.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetDMCU();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetDXP_Platform();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetFMCU();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetFPGA_Devices();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetFPGA_Synthesis();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetFPGA_Viewer();
        
        /// <summary>
        /// Slot 90. This reads only the hardware JTAG flag and has no bearing on
        /// GetSoft_Device_Jtag.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetHard_Device_Jtag();
        
        /// <summary>
        /// The MCU_ getters start here at slot 91. Checking the whole MCU_ block from native code
        /// takes 31 separate calls, slots 91 to 121.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_56K_DSP_Freescale();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_68K_Freescale();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ARM_AnalogDevices();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ARM_Atmel();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ARM_OKI();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ARM_Philips();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ARM_STMicroelectronics();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ARM_Samsung();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ARM_Sharp();
        
        /// <summary>
        /// Each getter is its own call across the boundary, and the interface declares no change
        /// notification, so a cached result can go stale after the matching setter runs.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_C166_Infineon();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ColdFire_Freescale();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_DragonBall_Freescale();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_M16C_M32C_Renesas();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_MIPS_AMD();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_MIPS_Atmel();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_MIPS_QuickLogic();
        
        /// <summary>
        /// A failing HRESULT raises an exception rather than yielding false. A false result
        /// therefore means the call succeeded and the implementation returned a zero byte.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_MicroBlaze();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_NIOS();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_PICMicro_Microchip();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_PowerPC_AMCC();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_PowerPC_Freescale();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_PowerPC_IBM();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_PowerPC_Xilinx();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_R8C_Tiny_Renesas();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_ST10_STMicroelectronics();
        
        /// <summary>
        /// The TSK getters take slots 116 to 120, in the same non-numeric order as their setters.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_TSK165();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_TSK3000();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_TSK51();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_TSK52();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_TSK80();
        
        /// <summary>
        /// Last MCU_ getter, slot 121.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMCU_TriCore_Infineon();
        
        /// <summary>
        /// The PCAD getters take slots 122 to 125, and the two Programmable_Device getters take 126
        /// and 127.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetPCAD_Definer();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetPCAD_Layout();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetPCAD_Manufacturer();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetPCAD_Viewer();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetProgrammable_Device_Control();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetProgrammable_Device_Flow();
        
        /// <summary>
        /// The Cylelor getters take slots 128 to 131, each 63 slots after its setter.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCylelor_Definer();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCylelor_Layout();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCylelor_Manufacturer();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCylelor_Viewer();
        
        /// <summary>
        /// The SIM_ and SI_ getters take slots 132 to 135.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSIM_Mixed();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSIM_VHDL();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSI_Layout();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSI_Schematic();
        
        /// <summary>
        /// The Schematic getters take slots 136 to 138, and GetSitus takes 139.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSchematic_Editor();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSchematic_SoftDesign_Editor();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSchematic_Viewer();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSitus();
        
        /// <summary>
        /// Final slot, 140, which makes 141 vtable entries including IUnknown's three. Any new
        /// member must come after this one to leave native clients' slots unchanged.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSoft_Device_Jtag();
    }
}
