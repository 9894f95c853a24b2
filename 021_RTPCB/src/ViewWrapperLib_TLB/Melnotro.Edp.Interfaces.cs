namespace ViewWrapperLib_TLB {
    using System.Runtime.InteropServices;

    /// <summary>
    ///TSplinePoint is the structure that can be used for fills in BSPline algorithm.
    ///The algorithm is also known as Non - Unoform Rational B - Spline.
    ///See also Schenke, Jf. 1999, "NURBS - A Guide For The Perplexed"
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TSplinePoint2D
    {
        /// <summary>
        /// The fields are laid out in declaration order, X then Y, with no padding between two
        /// doubles, so the struct is 16 bytes. Reordering the fields or adding one changes what
        /// native code reads at each offset.
        /// </summary>
        public double X;

        public double Y;
    }

    /// <summary>
    ///TSplinePoint is the structure that can be used for fills in BSPline algorithm.
    ///The algorithm is also known as Non - Unoform Rational B - Spline.
    ///See also Schenke, Jf. 1999, "NURBS - A Guide For The Perplexed"
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct __point_2d
    {
        /// <summary>
        /// This has the same 16-byte X-then-Y layout as TSplinePoint2D, so a value of one can be
        /// copied field for field into the other.
        /// </summary>
        public double X;

        public double Y;
    }

    /// <summary>
    ///PCB3D_Outline is the interface that represents a polyline, that can be optimished to represent
    ///arc curves. The source of primitives can be used simple shapes (arc, polygon, track, text), or
    ///even selection of primitives.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2753BAA9-F12C-4949-B2BC-30E25414C26E")]
    public interface PCB3D_Outline : IPCB3D_Outline
    {
        /// <summary>
        /// Each redeclared member hides the base interface member of the same name. The order of
        /// members here fixes the vtable slot each call goes through, so moving a line sends calls
        /// to the wrong native method.
        /// </summary>
        new void AddArc3Points(double argx1, double argy1, double argx2, double argy2, double argx3, double argy3);

        new void AddEdge(double argx1, double argy1, double argx2, double argy2);

        new void FillGlobalWire();

        new void SetState_Circle(double argX, double argY, double argRadius);
    }

    /// <summary>
    ///PCB3D_Edge is the interface that represents a curve in three dimensional space. Some curves can be
    ///optimized that the curve can be either a Line, Or can be a Circle Or can be a Bezier curve.
    ///Methods of the interface allow user to determine the type of the curve and to acces optimized
    ///properties.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("929BB935-44BD-4187-B515-761439295AE6")]
    public interface PCB3D_Edge : IPCB3D_Edge
    {
        /// <summary>
        /// These placeholders exist only to hold their vtable slots, one per suffix number.
        /// Removing or reordering them shifts every later slot.
        /// </summary>
        new void DoNotUse_FirstParameter_0();

        new void DoNotUse_LastParameter_1();

        new void DoNotUse_GetEdgeCurveType_2();

        new void DoNotUse_GetCircle_3();

        new void DoNotUse_GetPoint_4();

        new void DoNotUse_Tesselate_5();

        new void DoNotUse_TesselatePointCount_6();

        new void DoNotUse_GetTesslatePoint_7();

        new void DoNotUse_GetLine_8();
    }

    /// <summary>
    ///PCB3D_Face is the interface that represents a face in three dimensional space. The interface
    ///provides contour definition and generic surface. Such surface might be as well an optimized
    ///version like Plane, Cone, Sphere or Cylinder.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4E42303E-7174-499F-9AA3-4E0E72240F8E")]
    public interface PCB3D_Face : IPCB3D_Face
    {
        /// <summary>
        /// The slots are held in suffix order from 0. The number in each name is its position, and
        /// that position has to stay the same.
        /// </summary>
        new void DoNotUse_GetFaceSurfaceType_0();

        new void DoNotUse_FirstUParameter_1();

        new void DoNotUse_LastUParameter_2();

        new void DoNotUse_FirstVParameter_3();

        new void DoNotUse_LastVParameter_4();

        new void DoNotUse_GetPoint_5();

        new void DoNotUse_GetPlane_6();

        new void DoNotUse_GetCylinder_7();

        new void DoNotUse_GetCone_8();

        new void DoNotUse_GetSphere_9();
    }

    /// <summary>
    ///PCB3D_Transformation is an interface that represents complex transformation in three dimensional
    ///space. Different elements might have transformations applied to them like rotation from 2D space,
    ///mirror on axis, on plane, or combination of them. When transformations stored in this object they
    ///can be applied to Triangulation objects.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E26A59E2-3D97-4E33-9A9E-FC9913EEDB1F")]
    public interface PCB3D_Transformation : IPCB3D_Transformation
    {
        /// <summary>
        /// The ten placeholders reserve slots 0 to 9 in this order. Anything added to this
        /// interface goes after them.
        /// </summary>
        new void DoNotUse_SetValues_0();

        new void DoNotUse_Translate_1();

        new void DoNotUse_Rotate_2();

        new void DoNotUse_SetIdentity_3();

        new void DoNotUse_FillGlobalTransformation_4();

        new void DoNotUse_Multiply_5();

        new void DoNotUse_PreMultiply_6();

        new void DoNotUse_MirrorByPoint_7();

        new void DoNotUse_MirrorByAxis_8();

        new void DoNotUse_MirrorByPlane_9();
    }

    /// <summary>
    ///PCB3D_CompositeShell is an interface that have a compound viewpoint of a set of keepouts that
    ///represents the solid shell of a board, where board might have cutouts, holes or other holes. So
    ///the board will have more than one outline object, but viewpoint of a shell is that keepouts keep
    ///or represent a board region on some side (If keepout rule is applied and no 3d shape is specified
    ///in the model properties). This interface acts like an assembly, and upon request actually becomes
    ///either an assembly, or lazy creates 3D_Shape that represents a 3D model for some application in
    ///mind like 3D view.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("83CC3FE0-DCF3-4D2B-8D55-88F2E6828665")]
    public interface PCB3D_CompositeShell : IPCB3D_CompositeShell
    {
        /// <summary>
        /// AddShape has no new modifier and is declared first, so it takes the first slot of this
        /// interface ahead of FillGlobalShape.
        /// </summary>
        void AddShape([In(), MarshalAs(UnmanagedType.Interface)] object argpPCB3D_Shape);

        new void FillGlobalShape();
    }

    /// <summary>
    ///PCB3D_Part is an interface that represents a part in the assembly model. Part could be known as
    ///Solid/Subassembly, which gives quite a clear understanding what the this element represents.
    ///Check help regaring the details of the IPCB3D_Assembly interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A54325C1-6A41-4741-AA5C-B4E41DD5AE5B")]
    public interface PCB3D_Part : IPCB3D_Part
    {
        /// <summary>
        /// Calls must go through the base interface members. These slots exist only to keep the
        /// layout aligned.
        /// </summary>
        new void DoNotUse_GetName_0();

        new void DoNotUse_GetChildren_1();

        new void DoNotUse_IsAssembly_2();

        new void DoNotUse_GetFaceCount_3();

        new void DoNotUse_GetTriangulation_4();

        new void DoNotUse_Get3DShape_5();

        new void DoNotUse_GetFace_6();
    }

    /// <summary>
    ///PCB3D_ExtrudedShape is an interface that represents an extrued solid. The way the solid is
    ///extruded depends to which TransformedExtrudedShape object is converted to. Describes an extruded
    ///shape that is created with vector movement or logical transformation applied. Generic or
    ///PCB3D_Transformation transformation could be applied as well.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C57D7AED-9E51-4B95-816C-2342E14F01FF")]
    public interface PCB3D_ExtrudedShape : IPCB3D_ExtrudedShape
    {
        /// <summary>
        /// InitOutline and AddHole come before the redeclared members, and their position sets
        /// their vtable slots. Any COM object may be passed, because it is marshalled as a plain
        /// interface pointer.
        /// </summary>
        void InitOutline([In(), MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        void AddHole([In(), MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        new void FillGlobalShape();

        new double Get_Height();

        new void Set_Height(double argpVal);

        /// <summary>
        /// VariantBool marshals as a 16-bit VARIANT_BOOL, where true is -1 and false is 0, not as a
        /// 4-byte Win32 BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        new bool Get_NoHeight();

        new void Set_NoHeight([MarshalAs(UnmanagedType.VariantBool)] bool argpVal);

        new void AddCut([In(), MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);
    }

    /// <summary>
    ///PCB3D_Shape is an interface that allows to covert a geometry to one or other shape (Cylinder, or
    ///Transformed Extruded Solid). Example of the usage of this interface will be when caller reads
    ///complex attributes of the component like width, length and deflection and wants to fill them into
    ///corresponding objects.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("08CD0A37-7E0A-4624-8240-4440DA917541")]
    public interface PCB3D_CylinderShape : IPCB3D_CylinderShape
    {
        /// <summary>
        /// The radius accessors come first, as plain methods rather than properties, so each getter
        /// and setter pair takes two consecutive slots.
        /// </summary>
        double Get_InnerRadius();

        void Set_InnerRadius(double argpVal);

        double Get_OuterRadius();

        void Set_OuterRadius(double argpVal);

        new double Get_Height();

        new void Set_Height(double argpVal);

        new void FillGlobalShape();

        [return: MarshalAs(UnmanagedType.VariantBool)]
        new bool Get_NoHeight();

        new void Set_NoHeight([MarshalAs(UnmanagedType.VariantBool)] bool argpVal);
    }

    /// <summary>
    ///PCB3D_ShapeCollection is an interface that represents a collection that stores all
    ///PCB3D_Shape and PCB3D_Assemblies by their identification number and provides generic methods for
    ///manipulation of the PCB3D_Shape objects. Semantic of the bucket is next: Bucket - identification
    ///of the space where shapes are stored. Shape - identification of the shape in the given bucket.
    ///Length - identification of corresponding lengths to the PCB3D_ShapeTool. We assume that shape is
    ///identified by its buket an shape index.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6F85ECF1-8553-47F2-BB87-DED8893A399A")]
    public interface PCB3D_ShapeCollection : IPCB3D_ShapeCollection
    {
        new void SetBucketCount(int argcount);

        /// <summary>
        /// The bucket index comes back through an out parameter instead of a return value. Release
        /// each bucket obtained here with ReleaseBucket.
        /// </summary>
        void ObtainBucket([Out()] out int argbucket_index);

        new void ReleaseBucket(int argbucket_index);

        new void SetLength(int argbucket_index, int arglength);

        /// <summary>
        /// One call yields four new bucket indices: solids, faces, edges and vertices, in that
        /// order.
        /// </summary>
        void Explode(int argbucket_index, [Out()] out int argsolids_bucket, [Out()] out int argfaces_bucket, [Out()] out int argedges_bucket, [Out()] out int argvertices_bucket);

        void GetLength(int argbucket_index, [Out()] out int arglength);

        /// <summary>
        /// The file name is marshalled as a BSTR, so the native side receives a length-prefixed
        /// string.
        /// </summary>
        new void LoadSTEP(int argbucket_index, [In(), MarshalAs(UnmanagedType.BStr)] string argfilename);

        /// <summary>
        /// The point outputs are single doubles passed by reference, so only one value per point
        /// crosses this declaration. argsuccess is a VARIANT_BOOL.
        /// </summary>
        new void ComputeExtrema(int argbucket_index_1, int argshape_index_1, int argbucket_index_2, int argshape_index_2, [MarshalAs(UnmanagedType.VariantBool)] out bool argsuccess, [Out()] out double argpnt1, [Out()] out double argpnt2, [Out()] out double argdist);

        /// <summary>
        /// The matrix is passed as a ref to one double, so native code receives the address of that
        /// double. Callers pass the first element of a matrix array.
        /// </summary>
        new void SetTransformation(int argbucket_index, int argshape_index, ref double argmatrix_array);

        void ComputeBoundingBox(int argbucket_index, int argshape_index, [Out()] out double argminpoint, [Out()] out double argmaxpoint);

        new void IsPointInSolid(int argbucket_index_solid, int argshape_index_solid, int argbucket_index_point, int argshape_index_point, [MarshalAs(UnmanagedType.VariantBool)] out bool argresult);

        /// <summary>
        /// Both bounding boxes are passed by reference to their first element. argcutoff_max is
        /// passed by value.
        /// </summary>
        new void ComputeSubShapeExtrema(int argbucket_index_1, int argshape_index_1, int argbucket_index_2, int argshape_index_2, ref double argbbox1, ref double argbbox2, double argcutoff_max, [MarshalAs(UnmanagedType.VariantBool)] out bool argsuccess, [Out()] out double argpnt1, [Out()] out double argpnt2, [Out()] out double argdist);

        void ExplodeToMesh(int argbucket_index, [Out()] out int argtris_bucket, double argmesh_param);

        /// <summary>
        /// argparams and argdparams are passed as addresses of their first int and first double.
        /// </summary>
        new void BuildShape(int argbucket_index, int argshape_index, ref int argparams, ref double argdparams, [MarshalAs(UnmanagedType.VariantBool)] out bool argsuccess);

        new void SetTransformationOfAll(int argbucket_index, ref double argmatrix_array);

        void SetTriangle(int argbucket_index, int argshape_index, ref double argvertex_array);

        /// <summary>
        /// Each box corner and sphere centre is passed as the address of its first coordinate,
        /// while each radius is passed by value.
        /// </summary>
        new void DistBoxNegSphere(ref double argbox1_low, ref double argbox1_high, ref double argsphere1_centre, double argsphere1_radius, ref double argbox2_low, ref double argbox2_high, ref double argsphere2_centre, double argsphere2_radius, [Out()] out double argdistance);

        new void CreateAlias(int argbucket_index, [Out()] out int arglias_bucket);
    }

    /// <summary>
    ///occDocument is a class, that represents a representation of the single board in three dimensional
    ///space. It allows to create full hierarchy of the PCB3D_Outline and different shapes.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("ECDF5666-835C-49FC-A5F8-29659AE6D72D")]
    public interface occDocument : IOCCDocument
    {
        /// <summary>
        /// The nine placeholders keep slots 0 to 8 of the document interface in order.
        /// </summary>
        new void DoNotUse_GetShape_0();

        new void DoNotUse_GetShapeByLabel_1();

        new void DoNotUse_GetShapeByLabelName_2();

        new void DoNotUse_GetFreeShapeLabels_3();

        new void DoNotUse_GetTopLevelShapeLabels_4();

        new void DoNotUse_GetLabelName_5();

        new void DoNotUse_LoadFromStep_6();

        new void DoNotUse_SaveToFile_7();

        new void DoNotUse_LoadFromFile_8();
    }

    /// <summary>
    ///PCB3D_Shape is an interface that allows to covert a geometry to one or other shape (Cylinder, or
    ///Transformed Extruded Solid). Example of the usage of this interface will be when caller reads
    ///complex attributes of the component like width, length and deflection and wants to fill them into
    ///corresponding objects.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0A29CB10-02CB-4B1B-9EF4-E0ED9076A5F5")]
    public interface PCB3D_TransformedExtrudedShape : IPCB3D_TransformedExtrudedShape, IPCB3D_ExtrudedShape
    {
        /// <summary>
        /// This redeclares the extruded-shape members in the same order as PCB3D_ExtrudedShape,
        /// then adds SetTransform and SetExtrudeParams after them.
        /// </summary>
        new void InitOutline([In(), MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        new void AddHole([In(), MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        new void FillGlobalShape();

        new double Get_Height();

        new void Set_Height(double argpVal);

        [return: MarshalAs(UnmanagedType.VariantBool)]
        new bool Get_NoHeight();

        new void Set_NoHeight([MarshalAs(UnmanagedType.VariantBool)] bool argpVal);

        new void AddCut([In(), MarshalAs(UnmanagedType.Interface)] object argpIPCB3D_Outline);

        new void SetTransform([In(), MarshalAs(UnmanagedType.Interface)] object argpTransformation);

        /// <summary>
        /// arguType is unsigned and is followed by exactly nine double parameters, so changing the
        /// parameter count changes the native stack layout.
        /// </summary>
        new void SetExtrudeParams(uint arguType, double argfParam1, double argfParam2, double argfParam3, double argfParam4, double argfParam5, double argfParam6, double argfParam7, double argfParam8, double argfParam9);
    }

    /// <summary>
    ///PCB3D_ShapeTool is an interface tool that provides operations on the shapes in the
    ///PCB3D_ShapeCollection. Operations might result with the shape modification, like transformations
    ///from one space to another - in that case intermediate result might be the same as it was. Where
    ///applicable all operations provide two types of calling function, like by object or through bucket
    ///index and shape index in the bucket.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4717A5E2-9999-48C7-950D-4B29A9D569A2")]
    public interface PCB3D_ShapeTool : IPCB3D_ShapeTool
    {
        /// <summary>
        /// The seventeen placeholders reserve slots 0 to 16 in suffix order.
        /// </summary>
        new void DoNotUse_CreateShapeExplorer_0();

        new void DoNotUse_LoadShapeFromFile_1();

        new void DoNotUse_MakeCopy_2();

        new void DoNotUse_TransformShape_3();

        new void DoNotUse_MinDistance_4();

        new void DoNotUse_SaveShapeToFile_5();

        new void DoNotUse_ProjectShape_6();

        new void DoNotUse_CreateCompound_7();

        new void DoNotUse_AddShape_8();

        new void DoNotUse_BoolShape_Fuse_9();

        new void DoNotUse_BoolShape_Cut_10();

        new void DoNotUse_BoolShape_Common_11();

        new void DoNotUse_GetBoundBox_12();

        new void DoNotUse_ToFace_13();

        new void DoNotUse_ToEdge_14();

        new void DoNotUse_ToVertex_15();

        new void DoNotUse_CreateHalfSpace_16();
    }

    /// <summary>
    ///PCB3D_Face is the interface that represents a face in three dimensional space. The interface
    ///provides contour definition and generic surface. Such surface might be as well an optimized
    ///version like Plane, Cone, Sphere or Cylinder. The face is used for the MeshTriangulation
    ///interface, where triangulation of the surface defines the faces.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6BCF4914-F12D-401A-B986-243123BDB629")]
    public interface PCB3D_ModelTriangulation : IPCB3D_ModelTriangulation
    {
        /// <summary>
        /// argcountFreeShapes is passed by reference so that native code can write the count back.
        /// </summary>
        new void SetStepModel([In(), MarshalAs(UnmanagedType.BStr)] string argfilename, ref int argcountFreeShapes);

        /// <summary>
        /// For triangle argi, the nine vertex coordinates come first, followed by nine normal
        /// components, all written through references.
        /// </summary>
        new void FaceTriangle(int argi, ref double argx1, ref double argy1, ref double argz1, ref double argx2, ref double argy2, ref double argz2, ref double argx3, ref double argy3, ref double argz3, ref double argn_x1, ref double argn_y1, ref double argn_z1, ref double argn_x2, ref double argn_y2, ref double argn_z2, ref double argn_x3, ref double argn_y3, ref double argn_z3);

        /// <summary>
        /// MoreFace and NextFace report their result through a ref VARIANT_BOOL rather than a
        /// return value.
        /// </summary>
        void MoreFace([MarshalAs(UnmanagedType.VariantBool)] ref bool arg);

        void NextFace([MarshalAs(UnmanagedType.VariantBool)] ref bool arg);

        new void FaceTriangleCount(ref int argn);

        void MoreShape([MarshalAs(UnmanagedType.VariantBool)] ref bool arg);

        void NextShape([MarshalAs(UnmanagedType.VariantBool)] ref bool arg);

        /// <summary>
        /// The visibility flag and the r, g and b colour components are all written back through
        /// references.
        /// </summary>
        void GetStyle([MarshalAs(UnmanagedType.VariantBool)] ref bool argisVisible, ref double argr, ref double argg, ref double argb);

        void SetFreeShape(int argiFreeShape);

        void SetCylinderShape(double arginRadius, double argoutRadius, double argHeight);

        new double Get_DeflectionFactor();

        new void Set_DeflectionFactor(double argpVal);

        void FaceName([MarshalAs(UnmanagedType.BStr)] ref string argname);

        void ShapeCount(ref int argcount);

        /// <summary>
        /// This returns the count and an origin followed by the X, Y and Z axis vectors, each as
        /// three doubles.
        /// </summary>
        void FaceOutlineCount(ref uint argn, ref double argOx, ref double argOy, ref double argOz, ref double argXx, ref double argXy, ref double argXz, ref double argYx, ref double argYy, ref double argYz, ref double argZx, ref double argZy, ref double argZz);

        /// <summary>
        /// The mesh outline interface pointer is passed by reference and is filled by the native
        /// side.
        /// </summary>
        void GetBoundary(uint argi, [MarshalAs(UnmanagedType.Interface)] ref IPCB3D_MeshOutline argpMeshOutline);

        /// <summary>
        /// Unlike the other methods here, this returns its interface pointer directly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB3D_Face GetCurrentFace();
    }
}

namespace xPCBTypes {
    using System.Runtime.InteropServices;

    /// <summary>
    ///ETAdditionColors* enums are used by colors to select functionality within the PCBServer.
    /// </summary>
    public enum TAdditionalColorPairType : byte
    {

        /// <summary>
        /// The underlying type is byte, and the values run from 0 in declaration order. Reordering
        /// the members or inserting one changes the stored numbers.
        /// </summary>
        eBoardColor,

        eSheetColor,

        eWorkspaceColor,

        eDimensionLineColor,

        eSelectionColor,
    }

    public enum TAdditionalColorType : byte
    {

        /// <summary>
        /// The values run from 0 to 14 in the order shown, so eColorNotDefined is 12.
        /// </summary>
        eHighlightColor,

        eRouteGuideColor,

        eBoardLineColor,

        eBoardAreaColor,

        eSheetLineColor,

        eSheetAreaColor,

        eWorkspaceColor1,

        eWorkspaceColor2,

        eFirstDimensionLine,

        eSecondDimensionLine,

        eAreaRectangleSelection,

        eTouchRectangleSelection,

        eColorNotDefined,

        eWaivedDRCErrorMarkers,

        eWaivedViolationMarkers,
    }

    /// <summary>
    ///TAperture the structure of the predefined way to represent the Aperture type of the primitive to be
    ///processed by the OCC engine.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TAperture
    {

        public int Dcode;

        /// <summary>
        /// The size of this field depends on the underlying type of RT_PCB.TShape, and that size
        /// affects the offsets of every field after it.
        /// </summary>
        public RT_PCB.TShape Shape;

        public RT_PCB.TApertureUse DrawUse;

        /// <summary>
        /// The sizes, hole, width and gap fields are 32-bit integers.
        /// </summary>
        public int Xsize;

        public int Ysize;

        public int HoleSize;

        public int ConductorWidth;

        public int AirGap;

        public int Entries;
    }

    /// <summary>
    ///T3DConfigurationColorKind is a set of enums that denote to which board area the color is applied when
    ///3D preview is drawn.
    /// </summary>
    public enum T3DConfigurationColorKind : byte
    {

        /// <summary>
        /// The byte values start at 0 for the workspace colour. The begin and end workspace colours
        /// are 8 and 9.
        /// </summary>
        e3D_WorkspaceColor,

        e3D_BoardCoreColor,

        e3D_BoardPrepregColor,

        e3D_TopSolderMaskColor,

        e3D_BotSolderMaskColor,

        e3D_CopperColor,

        e3D_TopSilkScreenColor,

        e3D_BotSilkScreenColor,

        e3D_WorkspaceBeginColor,

        e3D_WorkspaceEndColor,
    }
}
