/*
 * Declares managed views of native COM dual interfaces so .NET code can work with a net database
 * through runtime callable wrappers; every member is an InternalCall stub whose body the runtime
 * supplies by forwarding the call to the COM object. The database interface is the entry point. It
 * hands out nets and differential pairs directly or through enumerable collections, and it builds
 * the query conditions that its search method takes. As the signatures allow, a caller creates a
 * conditions collection with a logical operator, creates string, integer or real conditions,
 * assigns each one to the collection's Add property, and passes the collection with an object type
 * to get_Search. No state is kept on the managed side; all of it lives in the COM objects.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    /// <summary>
    /// ComImport together with the Guid marks this as an existing COM interface with that IID. The
    /// runtime uses the Guid in QueryInterface whenever a wrapper is cast to this type, so it must
    /// match the native definition exactly. Calls go through vtable slots assigned in declaration
    /// order, so members must not be reordered, inserted or removed unless the native layout
    /// changes the same way, or calls land on the wrong native method.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("E377F566-262A-4C78-9CD4-CE7DDACC5BCB")]
    public interface IZDG_ESchENetDB {
        
        /// <summary>
        /// DispIds in this interface start at 1610743808 and rise by one per member in declaration
        /// order. They are used only for late-bound calls through IDispatch. Each getter repeats
        /// its property's DispId so the two views agree.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string CircuitPath {
            // Getter only, so the path cannot be assigned through this interface; the BSTR result
            // is converted to a managed string.
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returns the nets as an IZDG_ESchEnumObjects that can be counted, indexed or walked with
        /// foreach. Items come back typed as IZDG_ESchObject, so callers cast each one to the
        /// interface they need. The runtime turns that cast into a QueryInterface call and throws
        /// InvalidCastException if the object does not support the interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IZDG_ESchEnumObjects ENets {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IndexerName renames the indexer in metadata from the default Item, so its accessor is
        /// get_ENetByIndex and lines up with the name the COM side exposes; C# callers still write
        /// db[i]. The native object decides the valid range and base of Index, and a failing
        /// HRESULT for a bad index is thrown as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ENetByIndex")]
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        IZDG_ESchENet this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Lookup by name is a parameterized COM property. C# cannot declare it as a named
        /// property, so it appears as a method, and SpecialName marks it as an accessor in
        /// metadata. The string argument is passed as a BSTR, and a failing HRESULT is thrown as an
        /// exception, because no member here uses PreserveSig.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchENet get_ENet([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ESchENetDB0000);

        /// <summary>
        /// Each read is a separate COM call. When looping over the indexer, read the count once
        /// into a local instead of reading it in the loop condition.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        int ENetCount {
            [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so success is known only by the absence of an
        /// exception; callers that must go on after a failed save have to catch it. Its slot sits
        /// between ENetCount and DiffPairs, so it must stay in this position.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save();
        
        /// <summary>
        /// Differential pairs are reached in the same three ways as nets: as a collection here, by
        /// position through get_DiffPairByIndex and by name through get_DiffPair, with
        /// DiffPairCount giving the size.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        IZDG_ESchEnumObjects DiffPairs {
            [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Position lookup for pairs cannot be a second indexer, because C# allows one indexer per
        /// parameter signature and one indexer name per type, and the int indexer for nets already
        /// exists; it is therefore a SpecialName method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchDiffPair get_DiffPairByIndex([System.Runtime.InteropServices.InAttribute()] int Index);

        /// <summary>
        /// Mirrors get_ENet: one BSTR name in, one interface pointer out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743816)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchDiffPair get_DiffPair([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ESchENetDB0001);

        /// <summary>
        /// As with ENetCount, every read crosses into the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
        int DiffPairCount {
            [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Takes an object type and a conditions collection and returns the matches as an
        /// IZDG_ESchEnumObjects. Both arguments are in-only. Within these interfaces,
        /// get_NewConditions is the only source of an IZDG_ESchEnumConditions, so a search is built
        /// by first calling it and then filling the result through Add.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743818)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchEnumObjects get_Search([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")] ZDG_ESCH_OBJECT_TYPE Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IZDG_ESchEnumConditions cond);

        /// <summary>
        /// Creates a conditions collection tied to the given logical operator, which the collection
        /// reports back through its Type getter. Conditions are attached afterwards by assigning
        /// them to the collection's Add property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743819)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchEnumConditions get_NewConditions([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_LOGICAL_OPERATOR")] ZDG_ESCH_LOGICAL_OPERATOR opr);

        /// <summary>
        /// Builds a string condition from a compare type, a property name, a value and a flag. For
        /// COM interfaces, bool parameters marshal by default as VARIANT_BOOL. The returned
        /// interface has getters only, so a condition cannot be changed after creation through
        /// these interfaces; make a new one instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743820)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchStringCondition get_NewStringCondition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")] ZDG_ESCH_COMPARE_TYPE Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string value, [System.Runtime.InteropServices.InAttribute()] bool regexpFlag);
        
        /// <summary>
        /// A second string condition factory that takes three independent booleans instead of one,
        /// returning IZDG_ESchStringCondition2. Its three boolean getters follow Type in the same
        /// order as bCase, bWord and bWild here. Because the two string condition interfaces share
        /// no base, code that handles both must branch on each type separately.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743821)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchStringCondition2 get_NewStringCondition2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")] ZDG_ESCH_COMPARE_TYPE Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string value, [System.Runtime.InteropServices.InAttribute()] bool bCase, [System.Runtime.InteropServices.InAttribute()] bool bWord, [System.Runtime.InteropServices.InAttribute()] bool bWild);

        /// <summary>
        /// The value is a 32-bit int, so a long must be converted explicitly before the call, and
        /// that conversion can drop high bits unless the caller checks the range first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743822)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchIntegerCondition get_NewIntegerCondition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")] ZDG_ESCH_COMPARE_TYPE Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] int value);
        
        /// <summary>
        /// Same shape as the integer factory, but the value is a double, passed by value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610743823)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ESchRealCondition get_NewRealCondition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")] ZDG_ESCH_COMPARE_TYPE Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] double value);
    }
    
    /// <summary>
    /// A conditions collection. It extends IEnumerable so foreach works, and it also offers First
    /// and Next getters. Add is set-only, so adding is written conds.Add = condition rather than as
    /// a method call. As with the other interfaces, its Guid and member order must match the native
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("20141679-E33E-4930-B76A-21F5F54CD447")]
    public interface IZDG_ESchEnumConditions : System.Collections.IEnumerable {

        /// <summary>
        /// First and Next return IDispatch pointers typed as object. The caller must cast each
        /// result to the condition interface it expects, and every read is a separate call into the
        /// COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        object First {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        object Next {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Clone is a getter, so a debugger that evaluates properties while the object is inspected
        /// will call it and create a new COM object each time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        IZDG_ESchEnumConditions Clone {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler wraps the native
        /// IEnumVARIANT enumerator as a managed IEnumerator, which is what lets foreach walk the
        /// collection. The member sits between Clone and Add because that is its vtable slot, and
        /// moving it would shift every member after it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, C" +
            "ustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// A write-only property that takes an IDispatch; there is no getter, so reading Add does
        /// not compile. The assigned value must be a COM object that supports IDispatch. The
        /// condition interfaces in this namespace are all declared dispatchable and qualify.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        object Add {
            [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// Reports the collection's logical operator and is read-only. ComAliasName only records
        /// the type-library alias and does not change how the enum value is marshaled.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_LOGICAL_OPERATOR")]
        ZDG_ESCH_LOGICAL_OPERATOR Type {
            [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_LOGICAL_OPERATOR")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// A read-only collection of database objects with a Count, an int indexer and foreach support.
    /// Items are typed as the common IZDG_ESchObject, so callers check objectType or cast to a more
    /// specific interface such as IZDG_ESchProperty.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("16617C9A-724B-43DA-B3AA-A41DBA71C844")]
    public interface IZDG_ESchEnumObjects : System.Collections.IEnumerable {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The native object sets the bounds and base of Index. Use Count together with that
        /// convention, and expect an exception when a call fails.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IZDG_ESchObject this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Uses the same DISPID_NEWENUM marshaling as the conditions collection. It is the last
        /// slot, so any new member must also match the native order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, C" +
            "ustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// Same Count, indexer and enumerator layout as IZDG_ESchEnumObjects, but the indexer returns a
    /// managed string converted from a BSTR rather than an interface pointer.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("44F64CC0-C5F4-4C5D-8628-3EC9DB17DEDE")]
    public interface IZDG_ESchEnumStrings : System.Collections.IEnumerable {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, C" +
            "ustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// A read-only view of an integer condition whose Name, value and Type getters correspond to
    /// the three arguments of get_NewIntegerCondition.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("3C0B2603-21CB-49B8-820E-05ED56C73810")]
    public interface IZDG_ESchIntegerCondition {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Named in lower case to match the COM property name, which late binding resolves by name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        int value {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")]
        ZDG_ESCH_COMPARE_TYPE Type {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// The base object interface. Each object reports its kind as a ZDG_ESCH_OBJECT_TYPE and an
    /// Owner of the same interface type, so an ownership chain can be followed by reading Owner
    /// repeatedly. How the chain ends is decided by the native object, so check each result before
    /// using it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("6EAEF5E6-B36E-4E0A-8C01-0BEFE3035659")]
    public interface IZDG_ESchObject {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IZDG_ESchObject Owner {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// A property object derived from IZDG_ESchObject. COM interop does not take vtable slots from
    /// .NET interface inheritance, so objectType and Owner are declared again with new and the same
    /// DispIds ahead of Name and value. Without those repeats, Name and value would shift onto the
    /// base slots and call the wrong native methods.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("0A4355FF-C6C7-46AF-B422-856F640A7A4C")]
    public interface IZDG_ESchProperty : IZDG_ESchObject {
        
        /// <summary>
        /// Must stay identical in DispId, alias and position to IZDG_ESchObject.objectType, because
        /// it fills the same native slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
        new ZDG_ESCH_OBJECT_TYPE objectType {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
       
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        new IZDG_ESchObject Owner {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Name and value use a separate DispId run starting at 1610809344, so they cannot collide
        /// with the inherited members when called through IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The property's value always arrives as a string, whatever it holds; callers that need a
        /// number parse it themselves.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        string value {
            [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// Same layout as the integer condition view, except that value is a double.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("344A9F43-BDCC-4D7E-962A-F11F2B014641")]
    public interface IZDG_ESchRealCondition {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        double value {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")]
        ZDG_ESCH_COMPARE_TYPE Type {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// A read-only view of a string condition: Name, value and Type, followed by
    /// IsRegularExpression as a fourth getter.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("9ACFB5A5-1D72-4BBC-9C82-317B9D4C9879")]
    public interface IZDG_ESchStringCondition {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string value {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")]
        ZDG_ESCH_COMPARE_TYPE Type {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        bool IsRegularExpression {
            [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// The second string condition view, with three boolean getters after Type. It does not derive
    /// from IZDG_ESchStringCondition, so casting between the two succeeds only if the native object
    /// answers QueryInterface for both IIDs.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("C1125732-F05A-4973-BDA1-19DD57E940A6")]
    public interface IZDG_ESchStringCondition2 {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string value {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")]
        ZDG_ESCH_COMPARE_TYPE Type {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_COMPARE_TYPE")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Like every other member, these flags can only be read here; they are set through
        /// get_NewStringCondition2 when the condition is created.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        bool CaseCompareFlag {
            [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        bool WholeValueOnlyFlag {
            [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        bool WildcardFlag {
            [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
