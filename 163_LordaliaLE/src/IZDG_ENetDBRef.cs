#pragma warning disable 1591
namespace Lordalia.LE
{
    /// <summary>
    /// IZDG_ENetDBRef
    /// </summary>
    [System.Runtime.InteropServices.Guid("CD264AF2-F9E0-48D8-8206-AD3FC5A49D41")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType((short)(4160))]
    public interface IZDG_ENetDBRef
    {
        #region properties gets
        /// <summary>
        /// First member, so it takes the first vtable slot after IDispatch and the lowest DispId,
        /// 1610743808. Each later member takes the next id in turn, ending at 1610743868 for
        /// DsRuleConnectorRefheader. Inserting, removing or reordering any member shifts the slot
        /// of every member after it, and calls then land on the wrong native function.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743808)]
        bool IsReadOnly
        {
            // The accessor repeats the property's DispId. The bool result uses the COM interop
            // default for bool, a two-byte VARIANT_BOOL, so no MarshalAs is given.
            [System.Runtime.InteropServices.DispId(1610743808)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// A separate call from IsReadOnly. Nothing in this interface ties the value of one to the
        /// other, so each must be read on its own.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743809)]
        bool IsEditable
        {
            [System.Runtime.InteropServices.DispId(1610743809)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Returns a VARIANT that the interop layer turns into a managed object. What it holds is
        /// decided by the COM object, so check its runtime type before casting. The same holds for
        /// every object-typed property below.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743810)]
        object Categories
        {
            // MarshalAs Struct on the return marks the native value as a VARIANT rather than an
            // interface pointer.
            [System.Runtime.InteropServices.DispId(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743811)]
        object NetGroups
        {
            [System.Runtime.InteropServices.DispId(1610743811)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Pairs by name with NetCount further down. The two are separate calls across the COM
        /// boundary, and nothing here makes the count and the VARIANT reflect the same moment.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743812)]
        object Nets
        {
            [System.Runtime.InteropServices.DispId(1610743812)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743813)]
        object ENets
        {
            [System.Runtime.InteropServices.DispId(1610743813)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Its single-item lookup is get_DiffPair and its size is DiffPairCount. The same three-way
        /// pattern of collection, lookup and count runs through the class and group members.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743814)]
        object DiffPairs
        {
            [System.Runtime.InteropServices.DispId(1610743814)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743815)]
        object SkewGroups
        {
            [System.Runtime.InteropServices.DispId(1610743815)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743816)]
        object NetClasses
        {
            [System.Runtime.InteropServices.DispId(1610743816)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743817)]
        object ENetClasses
        {
            [System.Runtime.InteropServices.DispId(1610743817)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Its single-item lookup is get_DParClass, which returns IZDG_DiffPairClassRef, and its
        /// size is DParClassCount.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743818)]
        object DParClasses
        {
            [System.Runtime.InteropServices.DispId(1610743818)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// This is the only C# indexer here, because C# lets a type expose indexers under just one
        /// name. IndexerName makes the property Category and its accessor get_Category, matching
        /// the get_ methods below, so C# callers write obj[name]. The key goes in as a BSTR, and
        /// the result comes back as an IZDG_CategoryRef pointer in a runtime callable wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Category")]
        [System.Runtime.InteropServices.DispId(1610743819)]
        Lordalia.DE.IZDG_CategoryRef this[[System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0011]
        {
            [System.Runtime.InteropServices.DispId(1610743819)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// A parameterized getter declared as a plain method, since the indexer name is already
        /// taken. SpecialName marks it as an accessor-style member. The first argument has the same
        /// type the Category indexer returns, so a category object looked up there can be passed
        /// straight in with the string key.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743820)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Lordalia.LE.IZDG_NetGroupRef get_NetGroup([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_CategoryRef __MIDL__IZDG_ENetDBRef0013, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0014);
        /// <summary>
        /// Takes one key as a BSTR and returns a COM interface pointer, as do the four lookups
        /// after it. What comes back for a key with no match is decided by the COM object, since
        /// the interface declares nothing for that case.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743821)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Lordalia.LE.IZDG_DiffPairRef get_DiffPair([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0016);
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743822)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Lordalia.LE.IZDG_SkewGroupRef get_SkewGroup([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0018);
        /// <summary>
        /// Its collection counterpart is NetClasses, and its size is NetClassCount.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743823)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Lordalia.LE.IZDG_NetClassRef get_NetClass([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0020);
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743824)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Lordalia.LE.IZDG_ENetClassRef get_ENetClass([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0022);
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743825)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Lordalia.LE.IZDG_DiffPairClassRef get_DParClass([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0024);
        /// <summary>
        /// The count properties return a plain int with no MarshalAs, so each passes as a native
        /// 32-bit integer. Every count is its own call, separate from the collection it sizes.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743826)]
        int CategoryCount
        {
            [System.Runtime.InteropServices.DispId(1610743826)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743827)]
        int NetGroupCount
        {
            [System.Runtime.InteropServices.DispId(1610743827)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743828)]
        int NetCount
        {
            [System.Runtime.InteropServices.DispId(1610743828)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743829)]
        int ENetCount
        {
            [System.Runtime.InteropServices.DispId(1610743829)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743830)]
        int DiffPairCount
        {
            [System.Runtime.InteropServices.DispId(1610743830)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743831)]
        int SkewGroupCount
        {
            [System.Runtime.InteropServices.DispId(1610743831)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743832)]
        int NetClassCount
        {
            [System.Runtime.InteropServices.DispId(1610743832)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743833)]
        int ENetClassCount
        {
            [System.Runtime.InteropServices.DispId(1610743833)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743834)]
        int DParClassCount
        {
            [System.Runtime.InteropServices.DispId(1610743834)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Returns a VARIANT, unlike the six DsRule...Refheader properties at the end of the
        /// interface, which each return a single BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743835)]
        object DsRuleRefHeaders
        {
            [System.Runtime.InteropServices.DispId(1610743835)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Returns another COM interface wrapped by the runtime. Its lifetime follows COM reference
        /// counting through that wrapper, which Marshal.ReleaseComObject can end early when needed.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743836)]
        Lordalia.LE.IZDG_ENetDBNetPropAppCmd ENetDBNetPropAppCmd
        {
            [System.Runtime.InteropServices.DispId(1610743836)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Like ENetDBNetPropAppCmd, a command object reached through a getter. Each read is a call
        /// across to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743837)]
        Lordalia.LE.IZDG_ENetDBGrpAppCmd ENetDBGrpAppCmd
        {
            [System.Runtime.InteropServices.DispId(1610743837)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        #endregion

        #region method overloads

        /// <summary>
        /// No PreserveSig is set on any member, so a failing HRESULT from the COM object reaches
        /// the caller as a managed exception, a COMException or a mapped type. A void command like
        /// this one reports success only by not throwing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743838)]
        void ExecuteGrpByBusCmd([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        /// <summary>
        /// The by-name form of the next method. Here the category is a string, while the next
        /// method takes an IZDG_CategoryRef plus an IZDG_NetGroupRef. PropName and bENetProp are
        /// passed the same way in both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743839)]
        void ExecuteGrpByPropOnCategoryCmd([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Category, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropName, [System.Runtime.InteropServices.In()] bool bENetProp);
        /// <summary>
        /// Both objects go in as COM interface pointers. The category object can come from the
        /// Category indexer, and the group object from get_NetGroup.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743840)]
        void ExecuteGrpByPropOnGroupCmd([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_CategoryRef pCategory, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_NetGroupRef pGroup, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropName, [System.Runtime.InteropServices.In()] bool bENetProp);
        /// <summary>
        /// Returns an int rather than a bool, plus an out BSTR. The marshaler turns the string the
        /// callee hands back into a managed string and frees the native copy. A null BSTR arrives
        /// as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743841)]
        int IsValidDiffPair([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_ENetRef pENet1, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_ENetRef pENet2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pDiffPairName);
        /// <summary>
        /// The two pins go in as IZDG_ComponentPinRef pointers in the order given. The interface
        /// does not say whether swapping them changes the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743842)]
        bool IsValidDiffPinPair([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_ComponentPinRef __MIDL__IZDG_ENetDBRef0038, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_ComponentPinRef __MIDL__IZDG_ENetDBRef0039);
        /// <summary>
        /// Same signature as IsValidDiffPinPair, but a distinct vtable slot and DispId. Calling one
        /// in place of the other reaches a different native function.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743843)]
        bool IsValidPinPair([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_ComponentPinRef __MIDL__IZDG_ENetDBRef0041, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_ComponentPinRef __MIDL__IZDG_ENetDBRef0042);
        /// <summary>
        /// Takes three inputs and hands back three VARIANTs: the return value plus pinpairPin1s and
        /// pinpairPin2s, each turned into a managed object. The first input is an
        /// IZDG_ENetDBObject, so it may be any object of that interface, not only a pin.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743844)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get_IsValidPinPairForSkew([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_ENetDBObject __MIDL__IZDG_ENetDBRef0044, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_ComponentPinRef __MIDL__IZDG_ENetDBRef0045, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_ComponentPinRef __MIDL__IZDG_ENetDBRef0046, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pinpairPin1s, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pinpairPin2s);
        /// <summary>
        /// Returns a BSTR as its result and a second BSTR through pPinPairKey. Both are converted
        /// to managed strings, and the native copies are freed by the marshaler.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743845)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_ValidPinPairName([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_ComponentPinRef pPin1, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.DE.IZDG_ComponentPinRef pPin2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pPinPairKey);
        /// <summary>
        /// Takes no arguments and returns nothing. Its only observable outcome here is success, or
        /// an exception raised from a failing HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743846)]
        void Refresh();
        /// <summary>
        /// The first argument is an enum. ComAliasName records its type library name and does not
        /// change how it is passed. Two BSTRs go in, one comes back through the out parameter, and
        /// the result is a VARIANT_BOOL turned into bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743847)]
        bool CheckBanCode([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")] Lordalia.LE.ZDG_ESCH_OBJECT_TYPE __MIDL__IZDG_ENetDBRef0047, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0048, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0049, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string __MIDL__IZDG_ENetDBRef0050);
        /// <summary>
        /// Takes one BSTR and two bools and returns nothing. As with the other void members,
        /// success shows only as the absence of an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743848)]
        void ENetDbCsvOut([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0052, [System.Runtime.InteropServices.In()] bool __MIDL__IZDG_ENetDBRef0053, [System.Runtime.InteropServices.In()] bool __MIDL__IZDG_ENetDBRef0054);
        #endregion

        #region properties gets
        /// <summary>
        /// Returns an interface wrapped by the runtime. Each read of this property, like SrchByComp
        /// below, is a separate call to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743849)]
        Lordalia.LE.IZDG_SrchPwrGnd SrchPwrGnd
        {
            [System.Runtime.InteropServices.DispId(1610743849)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743850)]
        Lordalia.LE.IZDG_SrchByComp SrchByComp
        {
            [System.Runtime.InteropServices.DispId(1610743850)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// A BSTR getter. A null BSTR from the COM object arrives as a null string, so callers that
        /// split or join with it need to allow for that.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743851)]
        string GroupSeparator
        {
            [System.Runtime.InteropServices.DispId(1610743851)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The argument is declared ref but marked In, so it is marshaled only toward the callee.
        /// Changes the COM object makes to that VARIANT are not copied back into the caller's
        /// variable. The result comes back as a separate VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743852)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get_BoardNames([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.In()] ref object pObjs);

        /// <summary>
        /// Its lookup is get_ClrcClass, and its size is ClrcClassCount.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743853)]
        object ClrcClasses
        {
            [System.Runtime.InteropServices.DispId(1610743853)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Its lookup is get_NCPin, which needs two keys, and its size is NCPinCount.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743854)]
        object NCPins
        {
            [System.Runtime.InteropServices.DispId(1610743854)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743855)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Lordalia.LE.IZDG_ClearanceClassRef get_ClrcClass([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0060);
        /// <summary>
        /// The only name lookup here that takes two BSTR keys. Both are passed in order, and the
        /// interface does not say how the COM object combines them.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(1610743856)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Lordalia.LE.IZDG_NCPinRef get_NCPin([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0062, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBRef0063);
        /// <summary>
        /// Returns a single category-style object for clearance classes, not a collection. NCPinCtg
        /// follows the same pattern for the pin entries.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743857)]
        Lordalia.LE.IZDG_ClearanceClassCtgRef ClrcClassCtg
        {
            [System.Runtime.InteropServices.DispId(1610743857)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743858)]
        Lordalia.LE.IZDG_NCPinCtgRef NCPinCtg
        {
            [System.Runtime.InteropServices.DispId(1610743858)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// A plain int count. It is read separately from ClrcClasses and ClrcClassColors.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743859)]
        int ClrcClassCount
        {
            [System.Runtime.InteropServices.DispId(1610743859)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743860)]
        int NCPinCount
        {
            [System.Runtime.InteropServices.DispId(1610743860)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// A getter despite its verb-like name. Each read is a fresh call to the COM object, so
        /// keep the returned wrapper if the same object is needed again.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743861)]
        Lordalia.LE.IZDG_ClearanceResource OpenClearanceResource
        {
            [System.Runtime.InteropServices.DispId(1610743861)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Returns a VARIANT whose contents the COM object decides. The interface does not tie its
        /// layout or order to ClrcClasses.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743862)]
        object ClrcClassColors
        {
            [System.Runtime.InteropServices.DispId(1610743862)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The first of six BSTR getters, one per part kind named in each property. Each is a
        /// separate call that returns one string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743863)]
        string DsRuleResistorRefheader
        {
            [System.Runtime.InteropServices.DispId(1610743863)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743864)]
        string DsRuleInductorRefheader
        {
            [System.Runtime.InteropServices.DispId(1610743864)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743865)]
        string DsRuleDiodeRefheader
        {
            [System.Runtime.InteropServices.DispId(1610743865)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743866)]
        string DsRuleCapacitorRefheader
        {
            [System.Runtime.InteropServices.DispId(1610743866)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(1610743867)]
        string DsRuleICRefheader
        {
            [System.Runtime.InteropServices.DispId(1610743867)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// The last member, with DispId 1610743868. Members added later must go after it so that no
        /// existing vtable slot or dispatch id moves.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743868)]
        string DsRuleConnectorRefheader
        {
            [System.Runtime.InteropServices.DispId(1610743868)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
 
        #endregion
    }
}
#pragma warning restore 1591
