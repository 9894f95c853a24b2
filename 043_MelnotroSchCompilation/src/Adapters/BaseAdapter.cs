/*
 * Adapts a compiled schematic object to the IDMObject interface, so its DM_ members can answer
 * questions about it. Subclasses supply the object type, descriptor strings, owner document and
 * kind. They may also supply a source data object through GetSourceObject. Location, handle,
 * object id and bounding rectangles are read from that source object, with -9999, null, 0 or
 * default values when there is none. Parameters are built from a data container after formula
 * evaluation, and single formula values are evaluated against the owner's parameters. The static
 * comparers give null ordering, document ordering and location ordering that subclass Compare
 * methods build on.
 */
using System;
using System.Collections.Generic;
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters.Extension;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using rt_basic;
using Rt_Schematic;
using RT_SchDataModel;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public abstract class BaseAdapter : IDMObject, IDMObjectExt
    {
        /// <summary>
        /// Created lazily by GetParameterChanges with the adapter that first asks for it; the
        /// copying constructor takes over objBase's reference, so both adapters then use one
        /// tracker.
        /// </summary>
        private ParameterChangesAdapter parameterChanges;

        public Layer3Id Id { get; }

        protected BaseAdapter(Layer3Id id)
        {
            Id = id;
        }

        /// <summary>
        /// If objBase never created a tracker, its field is null and this adapter creates its own
        /// on first use.
        /// </summary>
        protected BaseAdapter(Layer3Id id, BaseAdapter objBase) : this(id)
        {
            parameterChanges = objBase.parameterChanges;
        }

        public ParameterChangesAdapter GetParameterChanges()
        {
            return parameterChanges ?? (parameterChanges = new ParameterChangesAdapter(this));
        }

        /// <summary>
        /// Puts nulls first: null against null gives 0, null against an object gives -1, and an
        /// object against null gives 1. Two non-null objects give 0, which tells callers such as
        /// BusAdapter.Compare to go on to their own keys.
        /// </summary>
        public static int Compare(BaseAdapter obj1, BaseAdapter obj2)
        {
            if (obj1 == null)
            {
                return obj2 != null ? -1 : 0;
            }

            if (obj2 == null)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Both arguments must be non-null because they are dereferenced. When both have owner
        /// documents, the file names are compared alphanumerically and the physical room name
        /// breaks ties. If either document is null the result is 0.
        /// </summary>
        protected static int CompareOwnerDocuments(BaseAdapter obj1, BaseAdapter obj2)
        {
            var doc1 = obj1.DM_OwnerDocument();
            var doc2 = obj2.DM_OwnerDocument();
            if (doc1 != null && doc2 != null)
            {
                var documentPhysical = AlphaNumericComparatorFast.Instance.Compare(doc1.DM_FileName(), doc2.DM_FileName());
                if (documentPhysical == 0)
                {
                    return AlphaNumericComparatorFast.Instance.Compare(doc1.DM_PhysicalRoomName(), doc2.DM_PhysicalRoomName());
                }

                return documentPhysical;
            }

            return 0;
        }

        /// <summary>
        /// Orders by X, then by Y, as plain differences. For (100,50) against (100,80), X gives 0
        /// and Y gives 50-80 = -30, so the first object sorts first. Objects without a graphical
        /// source take part with the -9999 sentinel.
        /// </summary>
        protected static int CompareLocations(BaseAdapter obj1, BaseAdapter obj2)
        {
            var x = obj1.DM_LocationX() - obj2.DM_LocationX();
            return x != 0 ? x : obj1.DM_LocationY() - obj2.DM_LocationY();
        }

        public string IdentifierString()
        {
            return Melnotro.Edp.Interfaces.SchematicUtils.TObjectIdToIdentifierString(GetObjectId());
        }

        /// <summary>
        /// A null container adds nothing. Otherwise every parameter of the container is registered
        /// by name, formulas are evaluated once after all are registered, and one new
        /// ParameterAdapter with a fresh id and this adapter as owner is appended per provider
        /// entry. The list is appended to, not cleared.
        /// </summary>
        protected void CollectParametersFromSchDataContainer(List<ParameterAdapter> parameters, ISchDataContainer dataContainer, ProjectData projectData, SchematicData schematicData, HierarchyPath hierarchyPath)
        {
            if (dataContainer != null)
            {
                var parametersProvider = new ParametersProvider(dataContainer.GetObjectID(), GetCompilationType());
                var anonymous = Melnotro.Sch.Core.DesignUtils.SchematicUtils.GetObjectsSafe<ISchDataParameter>(dataContainer.Count, dataContainer.GetAt);
                foreach (var item in anonymous)
                {
                    parametersProvider.TryAdd(item.GetName(), new ParameterInfo(item));
                }

                FormulaEvaluatorUtils.Evaluate(parametersProvider, projectData, schematicData, hierarchyPath);
                foreach (var item2 in parametersProvider.Map.Values)
                {
                    parameters.Add(new ParameterAdapter(Layer3Id.Create(), item2, this));
                }
            }
        }

        /// <summary>
        /// Only ParameterAdapter instances are accepted; anything else throws. A plain value is
        /// returned as stored. For a formula, the parameter itself is registered with AddOrUpdate
        /// before the owner's parameters are offered through TryAdd. The value is then read back
        /// after Evaluate.
        /// </summary>
        protected string GetCalculatedParameterValue(IParameter parameterToCalc, TObjectId ownerType, IEnumerable<ParameterAdapter> ownerParameters, ProjectData projectData, SchematicData schematicData, HierarchyPath hierarchyPath)
        {
            if (!(parameterToCalc is ParameterAdapter parameterAdapter))
            {
                throw ExceptionUtils.CreateInvalidOperationException("DM_CalculateParameterValue", this);
            }

            var parameter = parameterAdapter.Parameter;
            if (ParameterUtils.IsFormulaString(parameter.Value))
            {
                var parametersProvider = new ParametersProvider(ownerType, GetCompilationType());
                parametersProvider.AddOrUpdate(parameter.Name, parameter);
                foreach (var item in ownerParameters)
                {
                    var parameter2 = item.Parameter;
                    parametersProvider.TryAdd(parameter2.Name, new ParameterInfo(parameter2));
                }

                FormulaEvaluatorUtils.Evaluate(parametersProvider, projectData, schematicData, hierarchyPath);
            }

            return parameter.Value;
        }

        /// <summary>
        /// Objects owned by a logical document are evaluated as design objects; all others use the
        /// default compilation type.
        /// </summary>
        protected virtual CompilationType GetCompilationType()
        {
            return DM_OwnerDocument() is DocumentLogicalAdapter ? CompilationType.DesignObject : CompilationType.Default;
        }

        /// <summary>
        /// The value comes from the hash code of Id, not from a memory location. Adapters with
        /// equal Ids therefore report the same value.
        /// </summary>
        public virtual IntPtr DM_ObjectAdress()
        {
            return new IntPtr(Id.GetHashCode());
        }

        internal abstract IDMObjectType ObjectType();

        public abstract string DM_LongDescriptorString();

        public abstract IDocument DM_OwnerDocument();

        public abstract TWorkspaceObjectId DM_ObjectKind();

        public virtual IParameter DM_Parameters(int index)
        {
            throw ExceptionUtils.CreateInvalidOperationException("DM_Parameters", this);
        }

        public virtual int DM_ParameterCount()
        {
            return 0;
        }

        public virtual bool DM_IsInferredObject()
        {
            return false;
        }

        /// <summary>
        /// -9999 marks "no location" when the source is not a graphical object; DM_LocationString
        /// checks for it.
        /// </summary>
        public virtual int DM_LocationX()
        {
            return GetSourceObject() is ISchDataGraphicalObject obj ? obj.GetLocation().X : -9999;
        }

        public virtual int DM_LocationY()
        {
            return GetSourceObject() is ISchDataGraphicalObject obj ? obj.GetLocation().Y : -9999;
        }

        public int DM_GeneralField()
        {
            return 0;
        }

        /// <summary>
        /// When either coordinate is -9999 the result is "Unknown". With a DocumentAdapter owner,
        /// each coordinate is formatted in the schematic's display system. Otherwise the raw
        /// numbers are joined, e.g. x=100, y=200 gives "100,200".
        /// </summary>
        public string DM_LocationString()
        {
            var x = DM_LocationX();
            var y = DM_LocationY();
            if (x != -9999 && y != -9999)
            {
                return DM_OwnerDocument() is DocumentAdapter documentAdapter ? $"{UnitConverter.CoordUnitToString(x, documentAdapter.Schematic.GetDisplaySystem())},{UnitConverter.CoordUnitToString(y, documentAdapter.Schematic.GetDisplaySystem())}" : $"{x},{y}";
            }

            return ("Unknown");
        }

        public virtual string DM_ShortDescriptorString()
        {
            return DM_LongDescriptorString();
        }

        public virtual string DM_ObjectKindString()
        {
            return Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(DM_ObjectKind());
        }

        public virtual string DM_ObjectKindStringForCrossProbe()
        {
            return DM_ObjectKindString();
        }

        public virtual string DM_PrimaryCrossProbeString()
        {
            return null;
        }

        public virtual string DM_SecondaryCrossProbeString()
        {
            return null;
        }

        /// <summary>
        /// With an empty or null secondary id the result is
        /// "ObjectKind=&lt;kind&gt;|PrimaryId=&lt;primary&gt;"; otherwise
        /// "|SecondaryId=&lt;secondary&gt;" is added. In the base class the primary id is null, so
        /// it shows as empty.
        /// </summary>
        public string DM_FullCrossProbeString()
        {
            var kind = DM_ObjectKindStringForCrossProbe();
            var primaryId = DM_PrimaryCrossProbeString();
            var secondaryId = DM_SecondaryCrossProbeString();
            return string.IsNullOrEmpty(secondaryId) ? $"ObjectKind={kind}|PrimaryId={primaryId}" : $"ObjectKind={kind}|PrimaryId={primaryId}|SecondaryId={secondaryId}";
        }

        public virtual int DM_ImageIndex()
        {
            return Melnotro.Sch.Base.Utils.BasicTypes.GetImageIndicesForObjects(DM_ObjectKind());
        }

        public virtual string DM_OwnerDocumentName()
        {
            return DM_OwnerDocument()?.DM_FileName();
        }

        public virtual string DM_OwnerDocumentFullPath()
        {
            return DM_OwnerDocument()?.DM_FullPath();
        }

        /// <summary>
        /// Without an owner document the instance number is 0.
        /// </summary>
        public int DM_CurrentSheetInstanceNumber()
        {
            return DM_OwnerDocument()?.DM_CurrentInstanceNumber() ?? 0;
        }

        public bool DM_ValidForNavigation()
        {
            return true;
        }

        /// <summary>
        /// -1 stands for "no net index"; net subclasses may override these three.
        /// </summary>
        public virtual int DM_NetIndex_Flat()
        {
            return -1;
        }

        public virtual int DM_NetIndex_Sheet()
        {
            return -1;
        }

        public virtual int DM_NetIndex_SubNet()
        {
            return -1;
        }

        public int DM_SheetIndex_Logical()
        {
            return -1;
        }

        public int DM_SheetIndex_Physical()
        {
            return -1;
        }

        public IntPtr DM_PCBObjectHandle()
        {
            return IntPtr.Zero;
        }

        public IntPtr DM_SCHObjectHandle()
        {
            return IntPtr.Zero;
        }

        public virtual string DM_PcbHandle()
        {
            return null;
        }

        public virtual string DM_SchHandle()
        {
            return GetSourceObject()?.GetHandle();
        }

        public IVHDLEntity DM_VHDLEntity()
        {
            return null;
        }

        public object DM_GetVCSProject()
        {
            throw ExceptionUtils.CreateInvalidOperationException("DM_GetVCSProject", this);
        }

        public void DM_SetVCSProject(object value)
        {
            throw ExceptionUtils.CreateInvalidOperationException("DM_SetVCSProject", this);
        }

        public bool DM_IsFormulaString(string formula)
        {
            return ParameterUtils.IsFormulaString(formula);
        }

        /// <summary>
        /// The base version returns the stored value without evaluating formulas.
        /// ComponentImplementationAdapter overrides it to evaluate through
        /// GetCalculatedParameterValue.
        /// </summary>
        public virtual string DM_CalculateParameterValue(IParameter parameter)
        {
            if (!(parameter is ParameterAdapter parameterAdapter))
            {
                throw ExceptionUtils.CreateInvalidOperationException("DM_CalculateParameterValue", this);
            }

            return parameterAdapter.Parameter.Value;
        }

        public void DM_ParameterChangesClear()
        {
            GetParameterChanges().Clear();
        }

        public virtual string DM_GetStringParameterValue(string parameterName)
        {
            return null;
        }

        public virtual IParameter DM_GetParameterByName(string parameterName)
        {
            return null;
        }

        public virtual void DM_AddParameterBase(string name, string value)
        {
            throw ExceptionUtils.CreateInvalidOperationException("DM_AddParameterBase", this);
        }

        /// <summary>
        /// Always throws; the message names the helper to call instead.
        /// </summary>
        public void DM_DoCrossProbeBase()
        {
            throw ExceptionUtils.CreateInvalidOperationException("Use TCrossProbeHelper.DoCrossProbeBase from CrossProbeHelper instead", this);
        }

        public bool DM_IsDDMObject()
        {
            return true;
        }

        /// <summary>
        /// The flag passed to Calculate is false here and true in DM_BoundingRectangle_Full. A
        /// non-graphical source is passed as null.
        /// </summary>
        public virtual TRect DM_BoundingRectangle()
        {
            return BoundingRectangleCalculator.Calculate(GetSourceObject() as ISchDataGraphicalObject, false);
        }

        public virtual TRect DM_BoundingRectangle_Full()
        {
            return BoundingRectangleCalculator.Calculate(GetSourceObject() as ISchDataGraphicalObject, true);
        }

        public TRect DM_BoundingRectangle_Designator()
        {
            // Only component sources have a designator; every other object gets a default TRect.
            return GetSourceObject() is ISchDataComponent { } schDataComponent ? BoundingRectangleCalculator.Calculate(schDataComponent.GetDesignator(), true) : default;
        }

        public virtual bool IsValidForComparision()
        {
            return true;
        }

        public virtual int MemberCount()
        {
            return 0;
        }

        public virtual IDMObject GetMemberObject(int value)
        {
            return null;
        }

        public virtual string GetRuleScope()
        {
            return "All";
        }

        /// <summary>
        /// Null in the base class. Overrides drive location, handle, object id, bounding rectangles
        /// and SetLocation.
        /// </summary>
        public virtual ISchDataObject GetSourceObject()
        {
            return null;
        }

        /// <summary>
        /// Falls back to 0 when there is no source object; IdentifierString builds on this id.
        /// </summary>
        public virtual TObjectId GetObjectId()
        {
            return GetSourceObject()?.GetObjectID() ?? 0;
        }

        /// <summary>
        /// Does nothing for non-graphical or missing source objects.
        /// </summary>
        public void SetLocation(TLocation location)
        {
            if (GetSourceObject() is ISchDataGraphicalObject obj)
            {
                obj.SetLocation(location);
            }
        }
    }
}
