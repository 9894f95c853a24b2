/*
 * Declares managed views of COM interfaces that an external server implements, so .NET code can
 * call that server through runtime callable wrappers instead of raw pointers. None of these types
 * has a body. The runtime forwards each member to the COM object, using declaration order as the
 * vtable slot and DispIdAttribute as the id for late-bound callers. Strings cross as BSTRs, and
 * objects cross as IDispatch or typed interface pointers, so results are wrappers around server
 * objects rather than managed data. No member uses PreserveSig, so a failing HRESULT from the
 * server surfaces in the caller as an exception.
 */
namespace Lordalia.DE
{
    /// <summary>
    /// ComImport with this Guid ties the interface to the server's IID. Casting a COM object to it
    /// performs QueryInterface with that GUID, so a mismatched GUID makes the cast throw
    /// InvalidCastException. The CLR does not merge a base interface's members into a derived
    /// ComImport interface's vtable, which is why the members used here are listed in full despite
    /// the IZDG_EnumObj base.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A0D6ABCC-B0F1-11D3-A787-00A0C96E4F98")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    public interface IZDG_DECmpBrowsers : Lordalia.LE.IZDG_EnumObj
    {
        /// <summary>
        /// The runtime calls members by their position in this declaration. Inserting, removing or
        /// reordering a member shifts every later call onto the wrong server function without any
        /// compile error. The result is an IDispatch wrapper, so callers cast it or use late
        /// binding to reach its members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        object Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispIdAttribute(1610743808)] get; }
        
        /// <summary>
        /// Same IDispatch return as Application. The ids here rise in steps of one and must equal
        /// the server's, because late-bound callers find members by these ids rather than by slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] get; }
        
        /// <summary>
        /// Pairs with the indexer below for index-based walks, while GetEnumerator offers the
        /// foreach path. The valid index range is set by the server, not by this declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        int Count { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743810)] get; }
        
        /// <summary>
        /// DISPID 0 is the standard default-member id, so late-bound clients can fetch an item
        /// without naming a property; C# reaches it as browsers[id]. The server decides how the int
        /// is interpreted and what an unknown value does, reporting failure as an exception.
        /// Results come back as IDispatch and need a cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] int ulID] { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispIdAttribute(0)] get; }
        
        /// <summary>
        /// DISPID -4 is the standard id of a collection's new-enumerator member. The server hands
        /// back an IEnumVARIANT, and EnumeratorToEnumVariantMarshaler wraps it as
        /// System.Collections.IEnumerator, which lets C# foreach walk the collection. Items arrive
        /// typed as object and must be cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Has no managed base and no Application or Parent members, so its slots follow directly after
    /// the standard IDispatch ones. Nothing on this interface leads back to an owning object.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E8BA0A0E-3B00-4F35-99B6-C537F8882824")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    public interface IZDG_DECommandCtrl
    {
        /// <summary>
        /// Only a getter is declared, so assigning this property through the interface does not
        /// compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        int Executer { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743808)] get; }
        
        /// <summary>
        /// Takes two ints by value and returns nothing. Any outcome is visible only through later
        /// reads or server side effects, and the meaning of both arguments is fixed by the server.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        void DoAction([System.Runtime.InteropServices.InAttribute()] int nCmdID, [System.Runtime.InteropServices.InAttribute()] int nExecID);
        
        /// <summary>
        /// Getter and setter share one DISPID, as COM property get and put do. The next member's id
        /// skips one value, and the ids must stay exactly as the server defines them rather than be
        /// renumbered.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        int MainWndID { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743810)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743810)] [param: System.Runtime.InteropServices.InAttribute()] set; }
        
        /// <summary>
        /// The command text travels as a BSTR; a null string is sent as a null BSTR. Parsing or
        /// rejecting the text happens entirely in the server.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        void InterpretCmd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Command);
        
        /// <summary>
        /// Adds a bool ahead of the command text. On COM interfaces the runtime marshals bool as
        /// VARIANT_BOOL by default, so true arrives as -1 and false as 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        void InterpretCmd2([System.Runtime.InteropServices.InAttribute()] bool bEchoFlag, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Command);
        
        /// <summary>
        /// Has exactly the same parameter list as InterpretCmd2 and differs only by slot and
        /// DISPID. Swapping the two declarations would still compile, yet every call would then
        /// reach the other server method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        void InterpretCmdOpt([System.Runtime.InteropServices.InAttribute()] bool bEchoFlag, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Command);
    }

    /// <summary>
    /// Groups read-only descriptive properties, getters that return further typed interface
    /// wrappers, and the Open, Open2 and Close calls on one COM object. Each returned interface is
    /// its own wrapper, whose release is left to the runtime unless Marshal.ReleaseComObject is
    /// called.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A0D6ABC7-B0F1-11D3-A787-00A0C96E4F98")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    public interface IZDG_DEDesign
    {
        /// <summary>
        /// Returned late-bound as IDispatch, unlike get_ExtDesign below, which yields the typed
        /// ZDG_DEApplication.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        object Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispIdAttribute(1610743808)] get; }
        
        /// <summary>
        /// Same late-bound return shape as Application, so a cast is needed to use it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] get; }
        
        /// <summary>
        /// The marshaler copies a returned BSTR into a managed string and frees the BSTR. The
        /// string therefore does not follow later changes in the server and must be read again.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        string Name { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743810)] get; }
        
        /// <summary>
        /// Every property get is a separate call into the server, so reading it inside a loop pays
        /// that cost on each pass.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        string Path { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743811)] get; }
        
        /// <summary>
        /// A separate member and DISPID from Path, read independently of it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        string DesignFilePath { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743812)] get; }
        
        /// <summary>
        /// A bool return is marshalled as VARIANT_BOOL, like the bool parameters elsewhere in this
        /// document.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        bool IsActive { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743813)] get; }
        
        /// <summary>
        /// IndexerName gives this C# indexer the underlying property name IsInternal. C# reads it
        /// as design[cirName], while metadata and late-bound callers see IsInternal. C# requires
        /// all indexers of a type to share one name, so a second indexer here would have to use
        /// IsInternal too.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("IsInternal")]
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        bool this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string CirName] { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743814)] get; }
        
        /// <summary>
        /// Read-write, with the setter taking the name as a BSTR under the same DISPID.
        /// HasTopCircuit's id skips the next value, and that gap is part of the server's numbering.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
        string TopCirName { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743815)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743815)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Read-only bool, read from the server on each access.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
        bool HasTopCircuit { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743817)] get; }
        
        /// <summary>
        /// Read-only BSTR, copied into a new managed string on each read.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743818)]
        string DesignEnv { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743818)] get; }
        
        /// <summary>
        /// MarshalAs Interface returns the typed interface pointer directly. No cast or late
        /// binding is needed, unlike the IDispatch returns above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743819)]
        Lordalia.DE.IZDG_DataRsc DataRsc { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispIdAttribute(1610743819)] get; }
        
        /// <summary>
        /// The member is spelled in lower case, so C# callers must write propSpec exactly as
        /// declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743820)]
        Lordalia.LE.IZDG_PropSpec propSpec { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispIdAttribute(1610743820)] get; }
        
        /// <summary>
        /// Typed interface return, like DataRsc.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743821)]
        Lordalia.DE.IZDG_CompKind CompKind { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispIdAttribute(1610743821)] get; }
        
        /// <summary>
        /// Typed interface from the LE namespace, returned as a wrapper over the server object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743822)]
        Lordalia.LE.IZDG_PathRsc PathRsc { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispIdAttribute(1610743822)] get; }
        
        /// <summary>
        /// Same typed-return pattern as PathRsc.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743823)]
        Lordalia.LE.IZDG_ExtLibRsc ExtLibRsc { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispIdAttribute(1610743823)] get; }
        
        /// <summary>
        /// C# cannot declare parameterized named properties, so this accessor is exposed as a
        /// method marked SpecialName and called as get_Circuits(opMode). The int is passed by
        /// value, and the values it accepts are set by the server.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743824)]
        Lordalia.LE.IZDG_SchCircuits get_Circuits([System.Runtime.InteropServices.InAttribute()] int opMode);
        
        /// <summary>
        /// Same accessor pattern, taking the circuit name first and the mode second. Unlike
        /// get_Circuits, it returns an IDispatch wrapper, so the caller must cast the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743825)]
        object get_Circuit([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string CirName, [System.Runtime.InteropServices.InAttribute()] int opMode);
        
        /// <summary>
        /// Plain int read. It is a separate server call from get_Circuits, so the two can disagree
        /// if the design changes between them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743826)]
        int CircuitCount { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743826)] get; }
        
        /// <summary>
        /// Open2, declared further down, adds an opMode argument. The two are distinct server
        /// methods in distinct slots, not a C# overload that resolves to one function.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743827)]
        void Open([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string dsnName);
        
        /// <summary>
        /// Takes no arguments and returns nothing. A failure reported by the server surfaces as an
        /// exception on this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743828)]
        void Close();
        
        /// <summary>
        /// Read-only BSTR path, fetched fresh on every access.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743829)]
        string ActiveTopCircuitPath { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743829)] get; }
        
        /// <summary>
        /// A separate member from ActiveTopCircuitPath, with its own DISPID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743830)]
        string ActiveCircuitPath { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743830)] get; }
        
        /// <summary>
        /// Returns the ZDG_DEApplication type declared elsewhere, marshalled as an interface
        /// pointer and selected by a BSTR name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743831)]
        ZDG_DEApplication get_ExtDesign([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bName);
        
        /// <summary>
        /// Read-only BSTR, copied into a managed string on each read.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743832)]
        string SystemPath { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743832)] get; }
        
        /// <summary>
        /// Typed interface return from this namespace.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743833)]
        Lordalia.DE.IZDG_CmpPanelRsc CmpPanelRsc { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispIdAttribute(1610743833)] get; }
        
        /// <summary>
        /// Only a getter is declared, so this interface offers no way to change the value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743834)]
        bool ReadOnly { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743834)] get; }
        
        /// <summary>
        /// Takes the same name as Open, followed by an int mode passed by value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743835)]
        void Open2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string dsnName, [System.Runtime.InteropServices.InAttribute()] int opMode);
        
        /// <summary>
        /// Typed interface return from this namespace, like CmpPanelRsc.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743836)]
        Lordalia.DE.IZDG_LcdbPathRsc LcdbPathRsc { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispIdAttribute(1610743836)] get; }
        
        /// <summary>
        /// Read-only bool, marshalled as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743837)]
        bool UseLcdbPath { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743837)] get; }
        
        /// <summary>
        /// ComAliasName keeps the type-library alias of the parameter for tools that read metadata.
        /// The value itself crosses as the underlying integer of the ZDG_NUI_OPEN_MODE enum.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743838)]
        Lordalia.DE.IZDG_ESchENetDB get_ENetDB([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_NUI_OPEN_MODE")] Lordalia.DE.ZDG_NUI_OPEN_MODE openMode);
        
        /// <summary>
        /// Property form with no arguments. get_ENetDBRef2 below is the variant that takes a
        /// circuit path.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743839)]
        Lordalia.LE.IZDG_ENetDBRef ENetDBRef { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.DispIdAttribute(1610743839)] get; }
        
        /// <summary>
        /// Read-only BSTR. The GetConstraintDiff parameter of the same name is a separate input.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743840)]
        string CR8Env { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743840)] get; }
        
        /// <summary>
        /// Like get_ENetDB, with a circuit-path BSTR placed before the mode. Both are inputs, and
        /// they are matched by position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743841)]
        Lordalia.DE.IZDG_ESchENetDB get_ENetDB2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bCirPath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_NUI_OPEN_MODE")] Lordalia.DE.ZDG_NUI_OPEN_MODE openMode);
        
        /// <summary>
        /// Path-taking counterpart of the ENetDBRef property, returning the same interface type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743842)]
        Lordalia.LE.IZDG_ENetDBRef get_ENetDBRef2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bCirPath);
        
        /// <summary>
        /// Takes nine positional inputs, a bool followed by eight BSTRs, and returns nothing, so
        /// any result appears only as a server side effect. Because the strings share a type,
        /// swapping two of them still compiles. The TopCirName and CR8Env arguments are not filled
        /// in from the like-named properties; callers must pass any values they want used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743843)]
        void GetConstraintDiff([System.Runtime.InteropServices.InAttribute()] bool bWorkProcessFlag, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string CirPath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string NetPath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string CmpName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PatternName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string BaseName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string TopCirName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string CR8Env, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string LntTypeEnv);
    }

    /// <summary>
    /// Declared as extending IZDG_CommandBar, yet, as with any ComImport interface, its own vtable
    /// holds only the members listed here, in this order.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A0D6ABCA-B0F1-11D3-A787-00A0C96E4F98")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    public interface IZDG_DEDesignMgr : Lordalia.DE.IZDG_CommandBar
    {
        /// <summary>
        /// Read-only BSTR, copied into a managed string on each read.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743808)] get; }
        
        /// <summary>
        /// Read-only BSTR, read independently of Name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string Caption { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] get; }
        
        /// <summary>
        /// IDispatch return, so a cast or late binding is needed to use it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        object Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispIdAttribute(1610743810)] get; }
        
        /// <summary>
        /// Same late-bound return shape as Application.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.InteropServices.DispIdAttribute(1610743811)] get; }
        
        /// <summary>
        /// Read-write bool under one DISPID, marshalled as VARIANT_BOOL in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        bool Visible { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743812)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743812)] [param: System.Runtime.InteropServices.InAttribute()] set; }
        
        /// <summary>
        /// From here the DISPIDs leave the sequence that Name started. Type and the page members
        /// carry ids from other ranges, which must match the server exactly for late-bound calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        int Type { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610809344)] get; }
        
        /// <summary>
        /// Getter and setter share one DISPID, and the next member's id skips one value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        string ActivePage { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.DispIdAttribute(1610874880)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610874880)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Both strings are BSTR inputs passed positionally, with the page name first and the class
        /// name second.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        void AppendPage([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName);
        
        /// <summary>
        /// Takes only a page name, unlike AppendPage, which also takes a class name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        void AppendDefaultPage([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Takes the page name as a BSTR. The server decides what happens for a name it does not
        /// hold, and any failure it reports surfaces as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874884)]
        void RemovePage([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Takes no arguments and returns nothing. Its effect is visible only on the server side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874885)]
        void Update();
        
        /// <summary>
        /// The bool is marshalled as VARIANT_BOOL, so true arrives as -1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874886)]
        void Refresh([System.Runtime.InteropServices.InAttribute()] bool bFlg);
        
        /// <summary>
        /// Has the same parameter list as AppendPage and differs only by slot and DISPID. Swapping
        /// the two declarations would compile and then misroute both calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874887)]
        void AppendPage2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName);
    }
}
