/*
 * Declares managed views of COM interfaces and the plain value structs that sit beside them, so
 * .NET code can call a COM server's objects through interface pointers. Every interface is
 * IUnknown-based: the runtime reaches each method through a vtable slot fixed by declaration
 * order, and many results come back through ref or out parameters instead of return values.
 * Booleans cross as VARIANT_BOOL and strings as BSTR, as the MarshalAs attributes state. Six
 * interfaces hold only DoNotUse_ slot fillers, and one interface derives from another by repeating
 * the base members before its own.
 */
namespace ViewWrapperLib_TLB
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// No StructLayout attribute is given, so C# lays the struct out sequentially: four doubles,
    /// then two GeomPoint3D values, for 4×8 + 2×24 = 80 bytes with no padding. Reordering or
    /// retyping a field changes the bytes any native counterpart would read.
    /// </summary>
    public struct GeomPlane
    {
        
        public double a;
        
        public double b;
        
        public double C;
        
        public double D;
        
        public GeomPoint3D origin;
        
        public GeomPoint3D direction;
    }
    
    /// <summary>
    /// Three doubles in declaration order make 24 bytes. It is nested in GeomPlane and GeomSphere,
    /// so a change here shifts their field offsets.
    /// </summary>
    public struct GeomPoint3D
    {
        
        public double X;
        
        public double Y;
        
        public double Z;
    }
    
    /// <summary>
    /// Four nested points take 4×24 = 96 bytes, which puts Radius at offset 96 and makes the struct
    /// 104 bytes under the default sequential layout.
    /// </summary>
    public struct GeomSphere
    {
        
        public GeomPoint3D origin;
        
        public GeomPoint3D direction;
        
        public GeomPoint3D xdirection;
        
        public GeomPoint3D ydirection;
        
        public double Radius;
    }
    
    /// <summary>
    /// An index-addressed list of uint values held by the COM object. Because both index and value
    /// are uint, negative arguments cannot be expressed from C#.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("661981BB-0FD2-40AC-B70A-B3974C4062CF")]
    public interface ICardinalList
    {
        /// <summary>
        /// Each call occupies the next vtable slot after IUnknown's three. Here that puts SetValue
        /// at slot 3 and Add at slot 7, so the declaration order must not change.
        /// </summary>
        void SetValue(uint argIndex, uint argvalue);

        uint GetValue(uint argIndex);

        void SetCount(uint argvalue);

        uint GetCount();

        void Add(uint argvalue);
    }
    
    /// <summary>
    /// Same five-method shape as ICardinalList but with double values. It is the list type that
    /// ISpline.ContinousDomains takes.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6233D146-7E15-4fa5-A35A-F0F83F12DDB2")]
    public interface IDoubleList
    {
        void SetValue(uint argIndex, double argvalue);

        double GetValue(uint argIndex);

        void SetCount(uint argvalue);

        uint GetCount();

        void Add(double argvalue);
    }
    
    /// <summary>
    /// Every member is a parameterless void entry whose numeric suffix counts up from 0 and matches
    /// its position. With IUnknown interfaces the CLR maps the nth declared method to the nth slot
    /// after QueryInterface, AddRef and Release, so these entries must stay in this order.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("ECDF5666-835C-49FC-A5F8-29659AE6D72D")]
    public interface IOCCDocument
    {
        void DoNotUse_GetShape_0();

        void DoNotUse_GetShapeByLabel_1();

        void DoNotUse_GetShapeByLabelName_2();

        void DoNotUse_GetFreeShapeLabels_3();

        void DoNotUse_GetTopLevelShapeLabels_4();

        void DoNotUse_GetLabelName_5();

        void DoNotUse_LoadFromStep_6();

        void DoNotUse_SaveToFile_7();

        void DoNotUse_LoadFromFile_8();
    }
    
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("83CC3FE0-DCF3-4D2B-8D55-88F2E6828665")]
    public interface IPCB3D_CompositeShell
    {
        /// <summary>
        /// The parameter is typed object but marshaled as an interface pointer, so the compiler
        /// does not limit which COM object a caller passes.
        /// </summary>
        void AddShape([In()] [MarshalAs(UnmanagedType.Interface)] object argpPCB3D_Shape);

        void FillGlobalShape();
    }
    
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("08CD0A37-7E0A-4624-8240-4440DA917541")]
    public interface IPCB3D_CylinderShape
    {
        /// <summary>
        /// Each property is split into Get_ and Set_ methods. Every pair takes two adjacent slots
        /// with the getter first, so splitting a pair shifts every later slot.
        /// </summary>
        double Get_InnerRadius();
        void Set_InnerRadius(double argpVal);

        double Get_OuterRadius();
        void Set_OuterRadius(double argpVal);

        double Get_Height();
        void Set_Height(double argpVal);

        void FillGlobalShape();

        /// <summary>
        /// The return is marshaled as VARIANT_BOOL, a 16-bit value where true is -1 and false is 0,
        /// rather than a 4-byte BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Get_NoHeight();
        void Set_NoHeight([MarshalAs(UnmanagedType.VariantBool)] bool argpVal);
    }
    
    /// <summary>
    /// Nine placeholder slots numbered 0 through 8, kept in order for the same vtable reason as
    /// IOCCDocument.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("929BB935-44BD-4187-B515-761439295AE6")]
    public interface IPCB3D_Edge
    {
        void DoNotUse_FirstParameter_0();

        void DoNotUse_LastParameter_1();

        void DoNotUse_GetEdgeCurveType_2();

        void DoNotUse_GetCircle_3();

        void DoNotUse_GetPoint_4();

        void DoNotUse_Tesselate_5();

        void DoNotUse_TesselatePointCount_6();

        void DoNotUse_GetTesslatePoint_7();

        void DoNotUse_GetLine_8();
    }
    
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C57D7AED-9E51-4B95-816C-2342E14F01FF")]
    public interface IPCB3D_ExtrudedShape
    {
        void InitOutline([In()] [MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        void AddHole([In()] [MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        void FillGlobalShape();

        double Get_Height();
        void Set_Height(double argpVal);

        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Get_NoHeight();
        void Set_NoHeight([MarshalAs(UnmanagedType.VariantBool)] bool argpVal);

        void AddCut([In()] [MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);
    }
    
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4E42303E-7174-499F-9AA3-4E0E72240F8E")]
    public interface IPCB3D_Face
    {
        /// <summary>
        /// Ten placeholder slots numbered 0 through 9. GetCurrentFace in IPCB3D_ModelTriangulation
        /// hands out this type.
        /// </summary>
        void DoNotUse_GetFaceSurfaceType_0();

        void DoNotUse_FirstUParameter_1();

        void DoNotUse_LastUParameter_2();

        void DoNotUse_FirstVParameter_3();

        void DoNotUse_LastVParameter_4();

        void DoNotUse_GetPoint_5();

        void DoNotUse_GetPlane_6();

        void DoNotUse_GetCylinder_7();

        void DoNotUse_GetCone_8();

        void DoNotUse_GetSphere_9();
    }
    
    /// <summary>
    /// Only Get_DeflectionFactor and GetCurrentFace return a value. Every other member returns void
    /// and passes results back through ref parameters, which the callee may overwrite.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6BCF4914-F12D-401A-B986-243123BDB629")]
    public interface IPCB3D_ModelTriangulation
    {
        /// <summary>
        /// The file name travels in as a BSTR, and the count comes back through the ref int.
        /// </summary>
        void SetStepModel([In()] [MarshalAs(UnmanagedType.BStr)] string argfilename, ref int argcountFreeShapes);

        /// <summary>
        /// Eighteen doubles are passed by ref. The first nine are three x, y, z triples numbered 1
        /// to 3, and the argn_ nine repeat that same per-point x, y, z order.
        /// </summary>
        void FaceTriangle(int argi, ref double argx1, ref double argy1, ref double argz1, ref double argx2, ref double argy2, ref double argz2, ref double argx3, ref double argy3, ref double argz3, ref double argn_x1, ref double argn_y1, ref double argn_z1, ref double argn_x2, ref double argn_y2, ref double argn_z2, ref double argn_x3, ref double argn_y3, ref double argn_z3);

        /// <summary>
        /// The flag comes back through a ref VARIANT_BOOL, meaning a pointer to a 16-bit value,
        /// rather than through a return.
        /// </summary>
        void MoreFace([MarshalAs(UnmanagedType.VariantBool)] ref bool arg);

        void NextFace([MarshalAs(UnmanagedType.VariantBool)] ref bool arg);

        void FaceTriangleCount(ref int argn);

        void MoreShape([MarshalAs(UnmanagedType.VariantBool)] ref bool arg);

        void NextShape([MarshalAs(UnmanagedType.VariantBool)] ref bool arg);

        /// <summary>
        /// Fills one VARIANT_BOOL and three doubles through refs in a single call.
        /// </summary>
        void GetStyle([MarshalAs(UnmanagedType.VariantBool)] ref bool argisVisible, ref double argr, ref double argg, ref double argb);

        void SetFreeShape(int argiFreeShape);

        void SetCylinderShape(double arginRadius, double argoutRadius, double argHeight);

        double Get_DeflectionFactor();
        void Set_DeflectionFactor(double argpVal);

        /// <summary>
        /// Because the ref string is marshaled as BSTR, the caller's string goes in, and whatever
        /// BSTR the callee leaves comes back as a new managed string.
        /// </summary>
        void FaceName([MarshalAs(UnmanagedType.BStr)] ref string argname);

        void ShapeCount(ref int argcount);

        /// <summary>
        /// Returns one uint plus twelve doubles, grouped as four triples under the letters O, X, Y
        /// and Z, each in x, y, z order.
        /// </summary>
        void FaceOutlineCount(ref uint argn, ref double argOx, ref double argOy, ref double argOz, ref double argXx, ref double argXy, ref double argXz, ref double argYx, ref double argYy, ref double argYz, ref double argZx, ref double argZy, ref double argZz);

        void GetBoundary(uint argi, [MarshalAs(UnmanagedType.Interface)] ref IPCB3D_MeshOutline argpMeshOutline);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB3D_Face GetCurrentFace();
    }
    
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2753BAA9-F12C-4949-B2BC-30E25414C26E")]
    public interface IPCB3D_Outline
    {
        /// <summary>
        /// All outline coordinates are two-dimensional x, y pairs: three points for AddArc3Points
        /// and two for AddEdge.
        /// </summary>
        void AddArc3Points(double argx1, double argy1, double argx2, double argy2, double argx3, double argy3);

        void AddEdge(double argx1, double argy1, double argx2, double argy2);

        void FillGlobalWire();

        void SetState_Circle(double argX, double argY, double argRadius);
    }
    
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A54325C1-6A41-4741-AA5C-B4E41DD5AE5B")]
    public interface IPCB3D_Part
    {
        void DoNotUse_GetName_0();

        void DoNotUse_GetChildren_1();

        void DoNotUse_IsAssembly_2();

        void DoNotUse_GetFaceCount_3();

        void DoNotUse_GetTriangulation_4();

        void DoNotUse_Get3DShape_5();

        void DoNotUse_GetFace_6();
    }
    
    /// <summary>
    /// Shapes are addressed by an int bucket index, plus an int shape index within the bucket where
    /// one is needed. Explode, ExplodeToMesh, ObtainBucket and CreateAlias hand back bucket indices
    /// through out parameters.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6F85ECF1-8553-47F2-BB87-DED8893A399A")]
    public interface IPCB3D_ShapeCollection
    {
        void SetBucketCount(int argcount);

        void ObtainBucket(out int argbucket_index);

        void ReleaseBucket(int argbucket_index);

        void SetLength(int argbucket_index, int arglength);

        void Explode(int argbucket_index, out int argsolids_bucket, out int argfaces_bucket, out int argedges_bucket, out int argvertices_bucket);

        void GetLength(int argbucket_index, out int arglength);

        void LoadSTEP(int argbucket_index, [In()] [MarshalAs(UnmanagedType.BStr)] string argfilename);

        void ComputeExtrema(int argbucket_index_1, int argshape_index_1, int argbucket_index_2, int argshape_index_2, [MarshalAs(UnmanagedType.VariantBool)] out bool argsuccess, out double argpnt1, out double argpnt2, out double argdist);

        /// <summary>
        /// A ref double marshals as a pointer to a double. Passing an array element by ref exposes
        /// the memory from that element onward, but the signature does not say how many values the
        /// callee reads.
        /// </summary>
        void SetTransformation(int argbucket_index, int argshape_index, ref double argmatrix_array);

        void ComputeBoundingBox(int argbucket_index, int argshape_index, out double argminpoint, out double argmaxpoint);

        void IsPointInSolid(int argbucket_index_solid, int argshape_index_solid, int argbucket_index_point, int argshape_index_point, [MarshalAs(UnmanagedType.VariantBool)] out bool argresult);

        /// <summary>
        /// Mixes ref box inputs, a by-value cutoff, and out results, the last being the success
        /// flag as VARIANT_BOOL followed by three single doubles.
        /// </summary>
        void ComputeSubShapeExtrema(int argbucket_index_1, int argshape_index_1, int argbucket_index_2, int argshape_index_2, ref double argbbox1, ref double argbbox2, double argcutoff_max, [MarshalAs(UnmanagedType.VariantBool)] out bool argsuccess, out double argpnt1, out double argpnt2, out double argdist);

        void ExplodeToMesh(int argbucket_index, out int argtris_bucket, double argmesh_param);

        /// <summary>
        /// The ref int and ref double parameters are single-element pointers, as with
        /// SetTransformation. The success flag comes back as an out VARIANT_BOOL.
        /// </summary>
        void BuildShape(int argbucket_index, int argshape_index, ref int argparams, ref double argdparams, [MarshalAs(UnmanagedType.VariantBool)] out bool argsuccess);

        void SetTransformationOfAll(int argbucket_index, ref double argmatrix_array);

        void SetTriangle(int argbucket_index, int argshape_index, ref double argvertex_array);

        /// <summary>
        /// Six ref doubles and two by-value radii go in, and one distance comes out.
        /// </summary>
        void DistBoxNegSphere(ref double argbox1_low, ref double argbox1_high, ref double argsphere1_centre, double argsphere1_radius, ref double argbox2_low, ref double argbox2_high, ref double argsphere2_centre, double argsphere2_radius, out double argdistance);

        void CreateAlias(int argbucket_index, out int arglias_bucket);
    }
    
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4717A5E2-9999-48C7-950D-4B29A9D569A2")]
    public interface IPCB3D_ShapeTool
    {
        /// <summary>
        /// Seventeen placeholder slots numbered 0 through 16. Their order must be kept.
        /// </summary>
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
    /// Ten placeholder slots numbered 0 through 9.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E26A59E2-3D97-4E33-9A9E-FC9913EEDB1F")]
    public interface IPCB3D_Transformation
    {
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
    /// COM interop does not place a base interface's members into a derived interface's vtable. The
    /// eight ExtrudedShape members are therefore redeclared first, in the base order, so the
    /// derived slots line up with the base layout.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0A29CB10-02CB-4B1B-9EF4-E0ED9076A5F5")]
    public interface IPCB3D_TransformedExtrudedShape : IPCB3D_ExtrudedShape
    {
        void InitOutline([In()] [MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        void AddHole([In()] [MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        void FillGlobalShape();

        double Get_Height();
        void Set_Height(double argpVal);

        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Get_NoHeight();
        void Set_NoHeight([MarshalAs(UnmanagedType.VariantBool)] bool argpVal);

        void AddCut([In()] [MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        /// <summary>
        /// The derived interface's own members start here, after the eight repeated ones. That
        /// makes SetTransform slot 11 and SetExtrudeParams slot 12, counting IUnknown's three from
        /// 0.
        /// </summary>
        void SetTransform([In()] [MarshalAs(UnmanagedType.Interface)] object argpTransformation);

        /// <summary>
        /// One uint selector followed by nine by-value doubles. Which doubles are read for a given
        /// selector is not expressed in the signature.
        /// </summary>
        void SetExtrudeParams(uint arguType, double argfParam1, double argfParam2, double argfParam3, double argfParam4, double argfParam5, double argfParam6, double argfParam7, double argfParam8, double argfParam9);
    }
    
    /// <summary>
    /// A list interface with the same shape as ICardinalList, but holding TSplinePoint2D values
    /// passed by value. SetPoint sets an entry from two doubles instead of a struct.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D48BD31C-6056-4DD8-8017-8C8CE179DB3C")]
    public interface IPointList
    {
        void SetValue(uint argIndex, TSplinePoint2D argvalue);

        TSplinePoint2D GetValue(uint argIndex);

        void SetCount(uint argvalue);

        uint GetCount();

        void Add(TSplinePoint2D argvalue);

        void SetPoint(uint argIndex, double argX, double argY);
    }
    
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2065E9ED-7ADB-4BFC-9423-BEE1D616A2F3")]
    public interface ISpline
    {
        TSplinePoint2D Evaluate(double argt);

        double Curvature(double argt);

        /// <summary>
        /// Returns nothing. The caller supplies an IDoubleList object for the call to work with.
        /// </summary>
        void ContinousDomains([MarshalAs(UnmanagedType.Interface)] IDoubleList argKnots);
    }
}
