/*
 * Declares two COM interfaces for reading the properties of a net and setting its color. Strings
 * cross as BSTR and booleans as single bytes. INetProperties exposes names, flags and color calls,
 * plus three index-and-count collections whose items all come back as IParameterProperties, so
 * parameters, rules and classes are read through one name and value interface. Both interfaces are
 * InterfaceIsIUnknown, so member order is vtable order, and inserting or reordering a member
 * shifts every later call the native side makes.
 */
namespace RT_PropertiesDataModel
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("6FDFA4EA-F536-4637-B258-59C609305421")]
    public interface INetProperties
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGlobalName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLocalName();
        /// <summary>
        /// UnmanagedType.I1 makes the result a single byte. Without it the marshaller would use its
        /// default boolean width.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsPowerNet();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHighSpeedNet();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDifferentialPairName();
        /// <summary>
        /// Each Get taking argIndex pairs with the count method declared right after it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PropertiesDataModel.IParameterProperties GetParameter(int argIndex);
        int GetParametersCount();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PropertiesDataModel.IParameterProperties GetRule(int argIndex);
        int GetRulesCount();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PropertiesDataModel.IParameterProperties GetClass(int argIndex);
        int GetClassesCount();
        /// <summary>
        /// Colors cross as plain uint values. Nothing here ties SetNetColor's index or
        /// SetCustomNetColor's value to what GetNetColor returns.
        /// </summary>
        uint GetNetColor();
        void SetNetColor(uint argNetColorIndex);
        void SetCustomNetColor(uint argCustomNetColor);
        void ClearNetColor();
        /// <summary>
        /// The result is a bare COM interface typed as object, so the caller must cast it before
        /// use.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object GetParameterSet();
    }
    
    /// <summary>
    /// The name and value both return as BSTR strings. GetParameter and GetParameterSet hand back
    /// uncast interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("25BA42D3-FF50-465F-9B79-6E8054E6B4E8")]
    public interface IParameterProperties
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetValue();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object GetParameter();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsReadOnly();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object GetParameterSet();
    }
}
