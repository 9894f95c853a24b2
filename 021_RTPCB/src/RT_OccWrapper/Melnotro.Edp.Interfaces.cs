/*
 * Declares COM-visible interfaces through which managed code and native components call each
 * other. The first namespace covers 3D board geometry: triangulation, outlines, extrusions, point
 * lists, splines and a shape collection. The second namespace covers output generation and the
 * pages it produces. Each interface has a fixed GUID and is IUnknown-based, so its members form a
 * vtable in declaration order after QueryInterface, AddRef and Release. That order, including the
 * parameterless DoNotUse_ placeholders, is part of the binary contract. Strings cross as BSTRs,
 * booleans as VARIANT_BOOLs and interface parameters as COM pointers, while ref and out parameters
 * become pointers the callee writes through.
 */
namespace RT_OccWrapper {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Inheriting the imported ViewWrapperLib_TLB interface gives type compatibility only on the
    /// managed side, because the CLR does not lay base interface members into an IUnknown
    /// interface's vtable. The slots of this interface are just the members declared below, in this
    /// order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("6BCF4914-F12D-401A-B986-243123BDB629")]
    public interface IPCB3D_ModelTriangulation : ViewWrapperLib_TLB.IPCB3D_ModelTriangulation {
        
        /// <summary>
        /// The file name is an In BSTR and is not copied back. The free-shape count is a ref int,
        /// so the caller's variable is passed to the callee and anything written to it is visible
        /// after the call.
        /// </summary>
        void SetStepModel([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argfilename, ref int argcountFreeShapes);
        
        /// <summary>
        /// Eighteen ref doubles follow the by-value index argi: first x1 through z3, then the nine
        /// n_-prefixed values. Only their position in the argument list tells them apart, and C#
        /// requires every one to be a definitely assigned variable before the call.
        /// </summary>
        void FaceTriangle(int argi, ref double argx1, ref double argy1, ref double argz1, ref double argx2, ref double argy2, ref double argz2, ref double argx3, ref double argy3, ref double argz3, ref double argn_x1, ref double argn_y1, ref double argn_z1, ref double argn_x2, ref double argn_y2, ref double argn_z2, ref double argn_x3, ref double argn_y3, ref double argn_z3);
        
        /// <summary>
        /// The answer comes back through a ref bool marshaled as VARIANT_BOOL (true is -1, false is
        /// 0) rather than as a return value.
        /// </summary>
        void MoreFace([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] ref bool arg);
        
        /// <summary>
        /// Same ref VARIANT_BOOL output pattern as MoreFace, so the caller reads the flag from its
        /// own variable after the call.
        /// </summary>
        void NextFace([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] ref bool arg);
        
        /// <summary>
        /// The count is written into the caller's ref int instead of being returned.
        /// </summary>
        void FaceTriangleCount(ref int argn);
        
        void MoreShape([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] ref bool arg);
        
        void NextShape([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] ref bool arg);
        
        /// <summary>
        /// Writes four results into caller variables: one VARIANT_BOOL flag followed by three
        /// doubles, in the order r, g, b.
        /// </summary>
        void GetStyle([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] ref bool argisVisible, ref double argr, ref double argg, ref double argb);
        
        void SetFreeShape(int argiFreeShape);
        
        /// <summary>
        /// All three dimensions pass by value, so nothing is written back to the caller.
        /// </summary>
        void SetCylinderShape(double arginRadius, double argoutRadius, double argHeight);
        
        /// <summary>
        /// Exposed as a getter/setter method pair instead of a C# property, so the getter and the
        /// setter below occupy two separate vtable slots in this order.
        /// </summary>
        double Get_DeflectionFactor();
        
        void Set_DeflectionFactor(double argpVal);
        
        /// <summary>
        /// The name comes back as a BSTR through a ref string, and the marshaler builds a new
        /// managed string from whatever BSTR the callee leaves there.
        /// </summary>
        void FaceName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argname);
        
        void ShapeCount(ref int argcount);
        
        /// <summary>
        /// Alongside the uint count, writes twelve doubles grouped as four xyz triples labelled O,
        /// X, Y and Z.
        /// </summary>
        void FaceOutlineCount(ref uint argn, ref double argOx, ref double argOy, ref double argOz, ref double argXx, ref double argXy, ref double argXz, ref double argYx, ref double argYy, ref double argYz, ref double argZx, ref double argZy, ref double argZz);
        
        /// <summary>
        /// Takes a uint index, the same type as the count FaceOutlineCount reports. The outline
        /// travels as a ref interface pointer, so the callee may replace the caller's reference,
        /// and the result is wrapped in a runtime callable wrapper on return.
        /// </summary>
        void GetBoundary(uint argi, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ref ViewWrapperLib_TLB.IPCB3D_MeshOutline argpMeshOutline);
        
        /// <summary>
        /// The return value is marshaled as an interface pointer and arrives as a runtime callable
        /// wrapper.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ViewWrapperLib_TLB.IPCB3D_Face GetCurrentFace();
    }
    
    /// <summary>
    /// Geometry here is passed only as x/y pairs of by-value doubles, unlike the triangulation
    /// interface, which carries z values.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("2753BAA9-F12C-4949-B2BC-30E25414C26E")]
    public interface IPCB3D_Outline : ViewWrapperLib_TLB.IPCB3D_Outline {
        
        /// <summary>
        /// The three points are spread over six doubles in point order: (x1, y1), then (x2, y2),
        /// then (x3, y3).
        /// </summary>
        void AddArc3Points(double argx1, double argy1, double argx2, double argy2, double argx3, double argy3);
        
        void AddEdge(double argx1, double argy1, double argx2, double argy2);
        
        /// <summary>
        /// Takes and returns nothing, so any effect is on the implementing object's own state.
        /// </summary>
        void FillGlobalWire();
        
        void SetState_Circle(double argX, double argY, double argRadius);
    }
    
    /// <summary>
    /// Every member is a parameterless void method. Because slots are assigned by position, these
    /// seven entries fix the layout, and their numeric suffixes 0 to 6 follow declaration order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("A54325C1-6A41-4741-AA5C-B4E41DD5AE5B")]
    public interface IPCB3D_Part : ViewWrapperLib_TLB.IPCB3D_Part {
        
        void DoNotUse_GetName_0();
        
        void DoNotUse_GetChildren_1();
        
        void DoNotUse_IsAssembly_2();
        
        void DoNotUse_GetFaceCount_3();
        
        void DoNotUse_GetTriangulation_4();
        
        void DoNotUse_Get3DShape_5();
        
        void DoNotUse_GetFace_6();
    }
    
    /// <summary>
    /// Shapes are addressed by integers: a bucket index and, where needed, a shape index within
    /// that bucket. ObtainBucket returns a bucket index through an out int and ReleaseBucket
    /// accepts one, and every other member except SetBucketCount and DistBoxNegSphere takes a
    /// bucket index.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("6F85ECF1-8553-47F2-BB87-DED8893A399A")]
    public interface IPCB3D_ShapeCollection : ViewWrapperLib_TLB.IPCB3D_ShapeCollection {
        
        void SetBucketCount(int argcount);
        
        /// <summary>
        /// An out parameter is not marshaled to the callee, so the caller need not initialise it
        /// before the call.
        /// </summary>
        void ObtainBucket(out int argbucket_index);
        
        void ReleaseBucket(int argbucket_index);
        
        /// <summary>
        /// SetLength and GetLength both address a bucket by index, and GetLength returns its value
        /// through an out int.
        /// </summary>
        void SetLength(int argbucket_index, int arglength);
        
        /// <summary>
        /// Reports four bucket indices through out ints, labelled solids, faces, edges and
        /// vertices. Later calls can address these results by those indices.
        /// </summary>
        void Explode(int argbucket_index, out int argsolids_bucket, out int argfaces_bucket, out int argedges_bucket, out int argvertices_bucket);
        
        void GetLength(int argbucket_index, out int arglength);
        
        /// <summary>
        /// Loads into the bucket given by index, with the file name passed as an In BSTR.
        /// </summary>
        void LoadSTEP(int argbucket_index, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argfilename);
        
        /// <summary>
        /// Compares the shape at (bucket_index_1, shape_index_1) with the one at (bucket_index_2,
        /// shape_index_2). The success flag is an out VARIANT_BOOL, and argpnt1, argpnt2 and
        /// argdist are each marshaled as a pointer to a single double.
        /// </summary>
        void ComputeExtrema(int argbucket_index_1, int argshape_index_1, int argbucket_index_2, int argshape_index_2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] out bool argsuccess, out double argpnt1, out double argpnt2, out double argdist);
        
        /// <summary>
        /// The matrix is a ref double, so the native side receives the address of the caller's
        /// variable rather than a marshaled array.
        /// </summary>
        void SetTransformation(int argbucket_index, int argshape_index, ref double argmatrix_array);
        
        /// <summary>
        /// Both bounding outputs are out doubles, each marshaled as a pointer to one double.
        /// </summary>
        void ComputeBoundingBox(int argbucket_index, int argshape_index, out double argminpoint, out double argmaxpoint);
        
        /// <summary>
        /// The point is itself addressed as a shape by bucket and index, not as coordinates.
        /// </summary>
        void IsPointInSolid(int argbucket_index_solid, int argshape_index_solid, int argbucket_index_point, int argshape_index_point, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] out bool argresult);
        
        /// <summary>
        /// Adds two ref double arguments and a by-value cutoff to the ComputeExtrema parameter
        /// list, ahead of the same success, point and distance outputs.
        /// </summary>
        void ComputeSubShapeExtrema(int argbucket_index_1, int argshape_index_1, int argbucket_index_2, int argshape_index_2, ref double argbbox1, ref double argbbox2, double argcutoff_max, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] out bool argsuccess, out double argpnt1, out double argpnt2, out double argdist);
        
        /// <summary>
        /// The mesh parameter passes by value, and the bucket holding the result comes back through
        /// an out int.
        /// </summary>
        void ExplodeToMesh(int argbucket_index, out int argtris_bucket, double argmesh_param);
        
        /// <summary>
        /// Integer and double parameters travel as ref scalars, so the callee gets the addresses of
        /// the caller's variables, and success returns as an out VARIANT_BOOL.
        /// </summary>
        void BuildShape(int argbucket_index, int argshape_index, ref int argparams, ref double argdparams, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] out bool argsuccess);
        
        /// <summary>
        /// Takes only a bucket index, with no shape index, unlike SetTransformation.
        /// </summary>
        void SetTransformationOfAll(int argbucket_index, ref double argmatrix_array);
        
        /// <summary>
        /// The vertex data is a ref double, passed as the address of the caller's variable.
        /// </summary>
        void SetTriangle(int argbucket_index, int argshape_index, ref double argvertex_array);
        
        /// <summary>
        /// Uses no bucket or shape index. The box and centre arguments are ref doubles, the radii
        /// pass by value, and the result comes back in argdistance.
        /// </summary>
        void DistBoxNegSphere(ref double argbox1_low, ref double argbox1_high, ref double argsphere1_centre, double argsphere1_radius, ref double argbox2_low, ref double argbox2_high, ref double argsphere2_centre, double argsphere2_radius, out double argdistance);
        
        /// <summary>
        /// The alias bucket index is returned through an out int.
        /// </summary>
        void CreateAlias(int argbucket_index, out int arglias_bucket);
    }
    
    /// <summary>
    /// Seventeen parameterless placeholders, suffixed 0 to 16 in declaration order, fix this
    /// interface's vtable layout.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("4717A5E2-9999-48C7-950D-4B29A9D569A2")]
    public interface IPCB3D_ShapeTool : ViewWrapperLib_TLB.IPCB3D_ShapeTool {
        
        void DoNotUse_CreateShapeExplorer_0();
        
        void DoNotUse_LoadShapeFromFile_1();
        
        void DoNotUse_MakeCopy_2();
        
        void DoNotUse_TransformShape_3();
        
        void DoNotUse_MinDistance_4();
        
        void DoNotUse_SaveShapeToFile_5();
        
        void DoNotUse_ProjectShape_6();
        
        void DoNotUse_CreateCompound_7();
        
        void DoNotUse_AddShape_8();
        
        void DoNotUse_BoolShape_Fuse_9();
        
        void DoNotUse_BoolShape_Cut_10();
        
        void DoNotUse_BoolShape_Common_11();
        
        void DoNotUse_GetBoundBox_12();
        
        void DoNotUse_ToFace_13();
        
        void DoNotUse_ToEdge_14();
        
        void DoNotUse_ToVertex_15();
        
        void DoNotUse_CreateHalfSpace_16();
    }
    
    /// <summary>
    /// Ten parameterless placeholders, suffixed 0 to 9 in declaration order, fix this interface's
    /// vtable layout.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("E26A59E2-3D97-4E33-9A9E-FC9913EEDB1F")]
    public interface IPCB3D_Transformation : ViewWrapperLib_TLB.IPCB3D_Transformation {
        
        void DoNotUse_SetValues_0();
        
        void DoNotUse_Translate_1();
        
        void DoNotUse_Rotate_2();
        
        void DoNotUse_SetIdentity_3();
        
        void DoNotUse_FillGlobalTransformation_4();
        
        void DoNotUse_Multiply_5();
        
        void DoNotUse_PreMultiply_6();
        
        void DoNotUse_MirrorByPoint_7();
        
        void DoNotUse_MirrorByAxis_8();
        
        void DoNotUse_MirrorByPlane_9();
    }
    
    /// <summary>
    /// Two imported interfaces are listed as bases, but the COM slots are only the members declared
    /// below. Outline and transformation arguments are typed as object and marshaled as interface
    /// pointers, so the compiler does not check which interface the object supports.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("0A29CB10-02CB-4B1B-9EF4-E0ED9076A5F5")]
    public interface IPCB3D_TransformedExtrudedShape : ViewWrapperLib_TLB.IPCB3D_TransformedExtrudedShape, ViewWrapperLib_TLB.IPCB3D_ExtrudedShape {
        
        /// <summary>
        /// The outline goes in as an In interface pointer, so the callee cannot replace the
        /// caller's reference.
        /// </summary>
        void InitOutline([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] object argpIPCB3D_Outline);
        
        void AddHole([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] object argpIPCB3D_Outline);
        
        /// <summary>
        /// Takes and returns nothing, so any effect is on the implementing object's state.
        /// </summary>
        void FillGlobalShape();
        
        double Get_Height();
        
        void Set_Height(double argpVal);
        
        /// <summary>
        /// The getter returns VARIANT_BOOL via a return-value MarshalAs, and the setter below takes
        /// the same representation by value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Get_NoHeight();
        
        void Set_NoHeight([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool argpVal);
        
        void AddCut([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] object argpIPCB3D_Outline);
        
        void SetTransform([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] object argpTransformation);
        
        /// <summary>
        /// Takes a uint followed by nine positional doubles, all by value, so nothing is written
        /// back.
        /// </summary>
        void SetExtrudeParams(uint arguType, double argfParam1, double argfParam2, double argfParam3, double argfParam4, double argfParam5, double argfParam6, double argfParam7, double argfParam8, double argfParam9);
    }
    
    /// <summary>
    /// TSplinePoint2D values pass by value as imported structs. SetPoint writes X and Y at an index
    /// without the caller building a struct.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("D48BD31C-6056-4DD8-8017-8C8CE179DB3C")]
    public interface IPointList : ViewWrapperLib_TLB.IPointList {
        
        void SetValue(uint argIndex, ViewWrapperLib_TLB.TSplinePoint2D argvalue);
        
        ViewWrapperLib_TLB.TSplinePoint2D GetValue(uint argIndex);
        
        void SetCount(uint argvalue);
        
        /// <summary>
        /// Counts and indices are both uint, so a negative index cannot be expressed.
        /// </summary>
        uint GetCount();
        
        void Add(ViewWrapperLib_TLB.TSplinePoint2D argvalue);
        
        void SetPoint(uint argIndex, double argX, double argY);
    }
    
    /// <summary>
    /// Evaluate and Curvature take the parameter t by value and return their results directly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("2065E9ED-7ADB-4BFC-9423-BEE1D616A2F3")]
    public interface ISpline : ViewWrapperLib_TLB.ISpline {
        
        ViewWrapperLib_TLB.TSplinePoint2D Evaluate(double argt);
        
        double Curvature(double argt);
        
        /// <summary>
        /// The knot list is an interface pointer passed by value, so any results must go into the
        /// object the caller supplies; the callee cannot return a replacement.
        /// </summary>
        void ContinousDomains([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ViewWrapperLib_TLB.IDoubleList argKnots);
    }
}

namespace RT_Outputs {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Contains data about an Output Page being generated and provides access to the resulting Output Page information
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("AE22AF50-C4BE-4615-AB8A-094E43B92529")]
    public interface IGeneratedPage {
        
        RT_Outputs.TDocumentOutputValues GetDocumentData();
        
        /// <summary>
        /// The key is returned as a BSTR and converted to a managed string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetUniqueKey();
        
        rt_basic.TRect GetTileRectangle();
        
        RT_Outputs.TInputValues GetInputValues();
        
        /// <summary>
        /// Width and height are uint here, whereas IGeneratedPageMetafile3 reports its size as
        /// signed int.
        /// </summary>
        uint GetWindowWidth();
        
        uint GetWindowHeight();
        
        rt_basic.TRect GetViewPort();
        
        Basic.TPoint GetBoardOffSet();
    }
    
    /// <summary>
    /// Provides access to the resulting Metafile
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("63CBD5F1-6DD6-4CE1-85B8-C71961690BA1")]
    public interface IGeneratedPageMetafile3 : RT_Outputs.IGeneratedPageMetafile2, RT_Outputs.IGeneratedPageMetafile {
        
        /// <summary>
        /// Holds the first slot of this interface, so GetMetafileHandle, GetMetafileName, GetWidth
        /// and GetHeight sit one slot after it each.
        /// </summary>
        void DoNotUse_GetMetafile_0();
        
        /// <summary>
        /// Returned as a raw IntPtr, so the marshaler neither copies nor releases what it refers
        /// to.
        /// </summary>
        System.IntPtr GetMetafileHandle();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMetafileName();
        
        int GetWidth();
        
        int GetHeight();
    }
    
    /// <summary>
    /// Implemented by each individual Output generator
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("A4EF4BE4-C811-475F-83EE-20FD1D12FE31")]
    public interface IOutputGenerator {
        
        /// <summary>
        /// Each of these three returns a VARIANT_BOOL, so true crosses as -1 and false as 0.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool RunGenerator();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool RunPropertiesForm();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool RunPreferencesForm();
        
        /// <summary>
        /// The position passes as two signed ints by value.
        /// </summary>
        RT_Outputs.TDialogResult RunWizard(int argX, int argY);
        
        void ParameterTransferBegin();
        
        /// <summary>
        /// Parameters are exchanged as BSTR strings: read by int index, appended one at a time with
        /// AddParameter, and removed with ClearParameters.
        /// </summary>
        int GetParameterCount();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetParameterValue(int argIndex);
        
        void AddParameter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void ClearParameters();
        
        void ParameterTransferEnd();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetName();
        
        /// <summary>
        /// The callback is a delegate marshaled as a native function pointer, passed beside a raw
        /// IntPtr handle. The project is an interface pointer, and both strings are In BSTRs.
        /// </summary>
        void Initialize([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)] RT_Outputs.TNotificationCallBack argddress, System.IntPtr argCallBackHandle, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argPredefinedOutput, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argDocumentPath);
        
        /// <summary>
        /// Both callbacks become native function pointers. The marshaler does not keep a delegate
        /// alive for native code, so the caller must hold a reference for as long as the pointers
        /// may be called.
        /// </summary>
        void SetGenerateCallbacks([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)] RT_Outputs.TAllowCancelProcedure argnAllowProc, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)] RT_Outputs.TCheckCancelFunction argCheckCancelFn);
        
        void SetOutputPath([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argTargetFolder);
        
        void SetOutputMediumType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argOutputMediumType);
        
        /// <summary>
        /// The three records are In by-value arguments, so changes made by the callee are not
        /// copied back. The output values go through a raw IntPtr passed unchanged, and the int
        /// result is returned directly.
        /// </summary>
        int GeneratePageSet([System.Runtime.InteropServices.InAttribute()] RT_Outputs.TInputValues argInputValues, [System.Runtime.InteropServices.InAttribute()] RT_Outputs.TPageOptionsRecord argPageOptions, [System.Runtime.InteropServices.InAttribute()] RT_Outputs.TPrinterOptionsRecord argPrinterOptions, System.IntPtr argOutputValues, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IPublisher argPublisher);
        
        /// <summary>
        /// Uses the same int page index as GetPageInterface, but returns a raw IntPtr instead of an
        /// interface.
        /// </summary>
        System.IntPtr GetPageHandle(int argPageIndex);
        
        /// <summary>
        /// The record is passed by ref, so the callee can write defaults into the caller's
        /// variable, and the caller's current contents are marshaled in as well.
        /// </summary>
        void SetPageOptionsToDefault(ref RT_Outputs.TPageOptionsRecord argPageOptions);
        
        /// <summary>
        /// The begin/finish notifications for files and for printing all take the generated file
        /// name as an In BSTR.
        /// </summary>
        void Notify_BeginGeneratingOutputFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGeneratedFileName);
        
        void Notify_FinishGeneratingOutputFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGeneratedFileName);
        
        void Notify_BeginPrintingDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGeneratedFileName);
        
        void Notify_FinishPrintingDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGeneratedFileName);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDocumentPath();
        
        /// <summary>
        /// The document path can also be set through Initialize's last argument.
        /// </summary>
        void SetDocumentPath([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argDocumentPath);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_Workspace.IProject GetProject();
        
        /// <summary>
        /// These accessors return raw IntPtr values that the marshaler passes through without
        /// lifetime management.
        /// </summary>
        System.IntPtr GetBoard();
        
        System.IntPtr GetOutputSettings();
        
        void CreateAndLoadPCB();
        
        System.IntPtr GetBoardHandle();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_Outputs.IGeneratedPage GetPageInterface(int argPageIndex);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetExplicitTargetFileName();
        
        void SetExplicitTargetFileName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argExplicitTargetFileName);
        
        /// <summary>
        /// Each flag has a VARIANT_BOOL getter and setter pair occupying two consecutive slots.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool GetOpenOutputs();
        
        void SetOpenOutputs([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool argOpenOutputs);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool GetAddToProject();
        
        void SetAddToProject([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool argAddToProject);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTargetPrefix();
        
        void SetTargetPrefix([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argTargetPrefix);
        
        /// <summary>
        /// The string list is an interface pointer passed by value, so predicted names must be
        /// written into the caller's object.
        /// </summary>
        void PredictOutputFileNames([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_CommonInterfaces.IStrings argFiles);
        
        /// <summary>
        /// A by-value string is marshaled in only, so this setter behaves like the others even
        /// without InAttribute.
        /// </summary>
        void SetCurrentOutputjobFileFullPath([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argFullPath);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCurrentOutputjobFileFullPath();
    }
    
    /// <summary>
    /// Declares no base interface, so it is a separate COM interface obtained through
    /// QueryInterface. It takes the same three In records as GeneratePageSet and returns a
    /// VARIANT_BOOL.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("19F7FDE6-DA8F-4BB6-AC73-797C7BABDA85")]
    public interface IOutputGeneratorPrepare {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool GeneratePageSetPrepare([System.Runtime.InteropServices.InAttribute()] RT_Outputs.TInputValues argInputValues, [System.Runtime.InteropServices.InAttribute()] RT_Outputs.TPageOptionsRecord argPageOptions, [System.Runtime.InteropServices.InAttribute()] RT_Outputs.TPrinterOptionsRecord argPrinterOptions);
    }
    
    /// <summary>
    /// Extended Output Generator Interface
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("9845E5FB-6901-4DAD-8F52-0C192D7ECE22")]
    public interface IOutputGeneratorWithExtraInfo {
        
        /// <summary>
        /// Returns an interface pointer as object. Casting it to a COM interface type performs
        /// QueryInterface and throws InvalidCastException if the object lacks that interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object GetExtraInfo();
        
        void SetExtraInfo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] object argInfo);
        
        /// <summary>
        /// The type value is a plain int returned directly.
        /// </summary>
        int GetExtraInfoType();
    }
    
    /// <summary>
    /// Interface for holding the static data about the exporter
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("D4CD1A35-DCE6-416A-8534-19E5B793AB9E")]
    public interface IOutputerExtraInfo_ExporterWrapper {
        
        /// <summary>
        /// All four getters return BSTRs converted to managed strings.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetName();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFormat();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDocumentKind();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetScope();
    }
    
    /// <summary>
    /// Interface for holding the static data about the outputer
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("0AF27E2A-4B98-4209-95DC-36118C816A6B")]
    public interface IOutputerExtraInfo_Outputer {
        
        /// <summary>
        /// The configuration comes back as an interface pointer wrapped in a runtime callable
        /// wrapper.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_Workspace.IOutputer GetOutputConfiguration();
        
        /// <summary>
        /// The page options record is returned directly as the method's result.
        /// </summary>
        RT_Outputs.TPageOptionsRecord GetPageOptions();
    }
}
