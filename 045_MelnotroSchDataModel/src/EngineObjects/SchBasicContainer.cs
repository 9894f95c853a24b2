using System.Collections.Generic;
using System.Linq;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;
using SCHInterfaces;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// Base of the engine objects the host sees as ISch_BasicContainer / IBasicContainer: state is
    /// read from and written to the wrapped data container; the general fields are scratch values
    /// for the host's algorithms and live only on the wrapper.
    /// </summary>
    public abstract class SchBasicContainer : SchContainer, ISch_BasicContainer, IBasicContainer, ISchDataObjectOwner
    {
        private ushort generalField;
        private ushort generalField2;
        private int longGeneralField;
        private int longGeneralField2;
        private IGraphicalObject graphicalObjectField;
        private IBasicContainer original;

        protected SchBasicContainer(SchDataContainer dataObject) : base(dataObject)
        {
        }

        /// <summary>
        /// Second construction step, run by the Create methods once the object is fully built.
        /// </summary>
        protected virtual void Init()
        {
        }

        #region General fields

        public void SetState_GeneralField(ushort value) => generalField = value;
        public void SetState_GeneralField2(ushort value) => generalField2 = value;
        public void SetState_LongGeneralField(int value) => longGeneralField = value;
        public void SetState_LongGeneralField2(int value) => longGeneralField2 = value;
        public void SetState_GraphicalObjectField(IGraphicalObject value) => graphicalObjectField = value;
        public ushort GetState_GeneralField() => generalField;
        public ushort GetState_GeneralField2() => generalField2;
        public int GetState_LongGeneralField() => longGeneralField;
        public int GetState_LongGeneralField2() => longGeneralField2;
        public IGraphicalObject GetState_GraphicalObjectField() => graphicalObjectField;

        #endregion

        #region Data object state

        public void SetState_IsAccessible(bool value) => DataObject.SetIsAccessible(value);
        public bool GetState_IsAccessible() => DataObject.GetIsAccessible();
        public void SetState_IndexInSheetForSave(int value) => DataObject.SetIndexInSheetForSave(value);
        public int GetState_IndexInSheetForSave() => DataObject.GetIndexInSheetForSave();
        public void SetState_OwnerIndexForSave(int value) => DataObject.SetOwnerIndexForSave(value);
        public int GetState_OwnerIndexForSave() => DataObject.GetOwnerIndexForSave();
        public void SetState_OwnerIndexForSaveAdditionalList(bool value) => DataObject.SetOwnerIndexForSaveAdditionalList(value);
        public bool GetState_OwnerIndexForSaveAdditionalList() => DataObject.GetOwnerIndexForSaveAdditionalList();
        public void SetState_IndexAtDeletion(int value) => SetIndexAtDeletion(value);
        public int GetState_IndexAtDeletion() => GetIndexAtDeletion();
        public void SetState_IgnoreOnLoad(bool value) => DataObject.SetIgnoreOnLoad(value);
        public bool GetState_IgnoreOnLoad() => DataObject.GetIgnoreOnLoad();
        public bool GetState_IsInContainer() => DataObject.GetInContainer();
        protected bool IsInContainer() => DataObject.GetInContainer();
        public string GetState_Handle() => DataObject.GetHandle();
        public override string GetState_UniqueId() => DataObject.GetUniqueId();
        public ISchDataContainer GetSchDataContainer() => DataObject;

        public virtual bool GetState_IsEditable() => true;

        #endregion

        #region Containers and documents

        public IBasicContainer GetState_Original() => original;
        public IBasicContainer GetState_Container() => DataObject.GetOwnerContainerOwner() as IBasicContainer;
        /// <summary>The engine container that owns this object, or null.</summary>
        public SchContainer Container => DataObject.GetOwnerContainerOwner() as SchContainer;
        public IBasicContainer GetState_OriginalContainer() => DataObject.GetOriginalContainer()?.GetOwner() as IBasicContainer;
        public IBasicContainer GetState_TopMostContainer() => DataObject.GetTopMostContainerOwner() as IBasicContainer;
        public IBasicContainer GetState_OriginalTopMostContainer() => DataObject.GetOriginalTopMostContainerOwner() as IBasicContainer;
        public ISch_BasicContainer GetState_SchBasicContainer() => DataObject.GetOwnerContainerOwner();
        public ISch_Document GetState_OwnerSchDocument() => DataObject.GetOwnerDocumentOwner() as ISch_Document;
        public ISchDocument GetDocument() => DataObject.GetDocumentOwner() as ISchDocument;
        public ISchDocument GetOwnerDocumentExt() => DataObject.GetOwnerDocumentOwner() as ISchDocument;

        /// <summary>
        /// The nearest enclosing container that is a graphical object, or null.
        /// </summary>
        public IGraphicalObject GetState_GraphicalContainer()
        {
            var container = DataObject.GetOwnerContainer();
            while (container != null)
            {
                if (container.GetOwner() is IGraphicalObject graphicalObject)
                {
                    return graphicalObject;
                }
                container = container.GetOwnerContainer();
            }
            return null;
        }

        public bool IsContainedIn(IBasicContainer obj)
        {
            var container = GetState_Container();
            while (container != null)
            {
                if (ReferenceEquals(container, obj))
                {
                    return true;
                }
                container = container.GetState_Container();
            }
            return false;
        }

        public bool ContainsAsFieldObject(IBasicContainer obj)
        {
            var list = new List<SchBasicContainer>();
            GetFieldObjects(list);
            return list.Any(o => ReferenceEquals(o, obj));
        }

        public int I_IndexOfObject(IBasicContainer obj)
        {
            return obj is SchContainedObject contained ? IndexOfObject(contained) : -1;
        }

        public void SetOwnerContainerFor(IBasicContainer container)
        {
            if (container is SchContainedObject contained)
            {
                SetOwnerContainerOnly(contained.DataObject);
            }
        }

        public virtual void BeforeRemoveAsContainedObject()
        {
        }

        #endregion

        #region Host object list (ISch_BasicContainer)

        public void AddSchObject(ISch_BasicContainer obj) => AddContainedObject((IBasicContainer)obj);
        public void AddAndPositionSchObject(ISch_BasicContainer obj) => AddContainedObject((IBasicContainer)obj);
        public void RemoveSchObject(ISch_BasicContainer obj) => RemoveContainedObject((IBasicContainer)obj);

        public ISch_Iterator SchIterator_Create()
        {
            var iterator = new SchIterator();
            iterator.SetContainer(this);
            return iterator;
        }

        public void SchIterator_Destroy(ref ISch_Iterator iterator)
        {
            iterator = null;
        }

        public void RemoveAndFreeChildObjects(ref TObjectSet objectSet)
        {
            FreeContainedObjects(objectSet);
        }

        #endregion

        #region Parameters

        protected IEnumerable<ISchParameter> GetParameters()
        {
            return SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.eLookupFirstLevel, TObjectId.eParameter);
        }

        public virtual ISchParameter GetState_ParameterByName(string name)
        {
            return DataObject?.GetParameterByName(name)?.GetOwner() as ISchParameter;
        }

        public int GetState_ParameterCount() => GetParameters().Count();

        /// <summary>
        /// "Name=Value" pairs of the direct parameters joined with '|'.
        /// </summary>
        public string GetState_ParameterString()
        {
            return string.Join("|", GetParameters().Select(p => $"{p.GetState_Name()}={p.GetState_Text()}"));
        }

        protected virtual ISchParameter DoAddParameter()
        {
            var parameter = (ISchParameter)ObjectsFactory.Instance.CreateObjectById(TObjectId.eParameter);
            AddContainedObject(parameter);
            return parameter;
        }

        public ISchParameter AddParameter() => DoAddParameter();

        public ISchParameter AddParameter(TParameterType paramType, string name, string value)
        {
            var parameter = DoAddParameter();
            parameter.SetState_ParamType(paramType);
            parameter.SetState_Name(name);
            parameter.SetState_Text(value);
            return parameter;
        }

        public virtual void RemoveParameter(ISchParameter parameter)
        {
            RemoveContainedObject(parameter);
        }

        #endregion

        #region Defaults

        public virtual void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            if (!byDataObject)
            {
                DataObject.SetDefault(unit);
            }
            generalField = 0;
            generalField2 = 0;
            longGeneralField = 0;
            longGeneralField2 = 0;
            graphicalObjectField = null;
        }

        public virtual void SetState_Default(TUnitSystem unit)
        {
            SetState_Default(unit, false, false);
        }

        #endregion

        #region Replication

        /// <summary>
        /// Copies the fields kept on the wrapper (not in the data object) to another wrapper.
        /// </summary>
        protected virtual void CopyFieldsTo(SchBasicContainer container)
        {
            container.generalField = generalField;
            container.generalField2 = generalField2;
            container.longGeneralField = longGeneralField;
            container.longGeneralField2 = longGeneralField2;
            container.graphicalObjectField = graphicalObjectField;
        }

        /// <summary>
        /// Copies the data object with its children and wraps every copied data object.
        /// </summary>
        protected SchBasicContainer ReplicateObject()
        {
            var dataCopy = DataObject.Replicate();
            var copy = WrapDataObject(dataCopy);
            CopyFieldsTo(copy);
            return copy;
        }

        private static SchBasicContainer WrapDataObject(ISchDataObject dataObject)
        {
            var unit = SchDataPreferences.Instance.GetDefaultUnitSystem();
            var wrapper = dataObject.GetOwner() as SchBasicContainer
                          ?? (SchBasicContainer)ObjectsFactory.Instance.CreateObjectByDataObject(dataObject, unit);
            if (dataObject is ISchDataContainer container)
            {
                for (int i = 0; i < container.Count(); i++)
                {
                    WrapDataObject(container.GetAt(i));
                }
            }
            return wrapper;
        }

        public IBasicContainer I_Replicate_SetOriginal()
        {
            var copy = ReplicateObject();
            copy.original = this;
            return copy;
        }

        /// <summary>
        /// A copy that keeps no link to this object as its original.
        /// </summary>
        public SchBasicContainer Replicate_ForgetOriginal() => ReplicateObject();

        public IBasicContainer I_Replicate_ForgetOriginal()
        {
            return ReplicateObject();
        }

        public IBasicContainer I_Replicate_TransferOriginal()
        {
            var copy = ReplicateObject();
            copy.original = original;
            return copy;
        }

        public ISch_BasicContainer Replicate()
        {
            return ReplicateObject();
        }

        public void I_RestoreFromCopy(IBasicContainer copyContainer)
        {
            if (copyContainer is SchBasicContainer copy)
            {
                copy.DataObject.CopyFieldsTo(DataObject);
                copy.CopyFieldsTo(this);
            }
        }

        public void I_CopyTo_ForgetOriginal(IBasicContainer container)
        {
            if (container is SchBasicContainer target)
            {
                DataObject.CopyFieldsTo(target.DataObject);
                CopyFieldsTo(target);
                target.original = null;
            }
        }

        public void I_CopyTo_KeepOriginal(IBasicContainer container)
        {
            if (container is SchBasicContainer target)
            {
                var keep = target.original;
                DataObject.CopyFieldsTo(target.DataObject);
                CopyFieldsTo(target);
                target.original = keep;
            }
        }

        /// <summary>
        /// Writes this copy's state back into the object it was replicated from.
        /// </summary>
        public void RestoreOriginal()
        {
            if (original is SchBasicContainer target)
            {
                DataObject.CopyFieldsTo(target.DataObject);
                CopyFieldsTo(target);
            }
        }

        public void CopyUniqueIds(IBasicContainer sourceContainer)
        {
            if (sourceContainer is SchBasicContainer source)
            {
                DataObject.SetUniqueId(source.DataObject.GetUniqueId());
            }
        }

        public virtual void DestroyObject()
        {
            if (HandleNeeded())
            {
                DestroyHandle();
            }
            DataObject.SetOwner(null);
        }

        /// <summary>
        /// Destroys a working copy made by replication: it is removed from any container first,
        /// then released as DestroyObject does.
        /// </summary>
        public void DestroySchObject()
        {
            var container = GetState_Container();
            if (container != null && GetState_IsInContainer())
            {
                container.RemoveContainedObject(this);
            }
            DestroyObject();
        }

        #endregion

        #region Saving

        /// <summary>
        /// Direct children followed by the field objects, in the order they are saved.
        /// </summary>
        protected virtual List<SchBasicContainer> GetChildrenForSave()
        {
            var list = new List<SchBasicContainer>();
            int count = ObjectsCount();
            for (int i = 0; i < count; i++)
            {
                var child = GetObject(i) as SchBasicContainer;
                if (child != null)
                {
                    list.Add(child);
                }
            }
            GetFieldObjects(list);
            return list;
        }

        /// <summary>
        /// Appends this object to the save list, then its children, each pointing back to this
        /// object's slot.
        /// </summary>
        public virtual void AddAllToListForSave(ISafeInterfaceList oldObjectsList, ISafeInterfaceList newObjectsList)
        {
            int index = oldObjectsList.Add_ISafeInterfaceList(this);
            foreach (var child in GetChildrenForSave())
            {
                if (child == null)
                {
                    continue;
                }
                child.SetState_OwnerIndexForSave(index);
                child.SetState_OwnerIndexForSaveAdditionalList(false);
                child.AddAllToListForSave(oldObjectsList, newObjectsList);
            }
        }

        public void AddAllToListForSave_Additional(ISafeInterfaceList list)
        {
            int index = list.Add_ISafeInterfaceList(this);
            foreach (var child in GetChildrenForSave())
            {
                if (child == null)
                {
                    continue;
                }
                child.SetState_OwnerIndexForSave(index);
                child.SetState_OwnerIndexForSaveAdditionalList(true);
                child.AddAllToListForSave_Additional(list);
            }
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Two objects have the same attributes when their parameter strings (the hash fields of
        /// graphical objects) are equal.
        /// </summary>
        public virtual bool ObjectAttributesSame(IBasicContainer other, bool skipServerParameters)
        {
            if (other == null || other.GetState_ObjectId() != GetState_ObjectId())
            {
                return false;
            }
            return ExportToParameters() == (other as ISch_BasicContainer)?.ExportToParameters();
        }

        /// <summary>
        /// Lists the fields whose values differ, one "name: a / b" entry per line, and returns how
        /// many differ.
        /// </summary>
        public virtual int ReportAttributesDifferences(IBasicContainer other, bool ignoreSpatialAttributes, ref string diffDescription)
        {
            var mine = ParameterUtils.ParseParametersStateString(ExportToParameters());
            var theirs = ParameterUtils.ParseParametersStateString((other as ISch_BasicContainer)?.ExportToParameters());
            int count = 0;
            foreach (var pair in mine)
            {
                if (ignoreSpatialAttributes && pair.Key.StartsWith("Location", System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                theirs.TryGetValue(pair.Key, out var value);
                if (value != pair.Value)
                {
                    diffDescription += $"{pair.Key}: {pair.Value} / {value}\n";
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// "Name=Value" pairs of the object's hash fields, joined with '|'.
        /// </summary>
        public string ExportToParameters()
        {
            var fields = new List<string>();
            (this as SchGraphicalObject)?.AddFieldsToHash(fields);
            return string.Join("|", fields);
        }

        #endregion

        #region Import and export events

        ISchDataObject ISchDataObjectOwner.GetDataObject() => DataObject;

        /// <summary>
        /// Object events from the data model: the import/export codes carry the file format
        /// version and reach the Handle*Event methods below; other codes are not handled.
        /// </summary>
        public virtual bool HandleEvent(int argCode, ISchDataEvent argEvent)
        {
            if (!(argEvent is ISchDataImportExportEvent importExportEvent))
            {
                return false;
            }

            var version = importExportEvent.GetVersion();
            switch (argCode)
            {
                case SchDataEvent.EVT_E_DataObjectAfterImport:
                    HandleAfterImportEvent(version);
                    return true;
                case SchDataEvent.EVT_E_DataObjectBeforeExport:
                    HandleBeforeExportEvent(version);
                    return true;
                case SchDataEvent.EVT_E_DataObjectAfterExport:
                    HandleAfterExportEvent(version);
                    return true;
                default:
                    return false;
            }
        }

        public virtual void HandleBeforeImportEvent(TFileFormatVersion fileFormatVersion)
        {
        }

        public virtual void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
        {
        }

        public virtual void HandleBeforeExportEvent(TFileFormatVersion fileFormatVersion)
        {
        }

        public virtual void HandleAfterExportEvent(TFileFormatVersion fileFormatVersion)
        {
        }

        #endregion

        #region Import from user

        public virtual bool Import_FromUser_Vertex(int index) => Import_FromUser();

        public virtual bool Import_FromUser_VertexReadOnly() => Import_FromUser_ReadOnly();

        #endregion
    }
}
