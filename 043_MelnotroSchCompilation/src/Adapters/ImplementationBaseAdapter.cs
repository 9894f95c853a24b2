/*
 * Exposes a component model implementation that belongs to a part through the
 * IComponentImplementation interface. Its parameters and datafile links are kept in lists that are
 * built lazily, on first use, from collector methods that subclasses can override. Subclasses
 * supply the model name, type, GUIDs and component-library flag. This base class builds the
 * descriptor strings, finds parameters by name regardless of case, indexes into the datafile link
 * list, and resolves a datafile's full path through either the component library interface or the
 * integrated library manager. The owner document is not stored; it is fetched from a delegate on
 * every request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using EDP;
using IntegratedLibrary;
using RT_LibraryInterface;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;
using UpdateOptions.Interfaces;

namespace Melnotro.Sch.Compilation.Adapters
{
    public abstract class ImplementationBaseAdapter : BaseAdapter, IComponentImplementation
    {
        private readonly Func<IDocument> ownerDocumentProvider;

        /// <summary>
        /// The first access to Value runs CollectDatafileLinks. Every datafile accessor, including
        /// AddModelDataFileLink and DM_SetDatafileCount, goes through Value, so links added later
        /// are appended to the collected ones and never replace them.
        /// </summary>
        private readonly Lazy<List<ModelDataFileLinkBaseAdapter>> datafileLinks;

        public PartAdapter Part { get; }

        protected Lazy<List<ParameterAdapter>> Parameters { get; }

        protected ImplementationBaseAdapter(Layer3Id id, PartAdapter part, Func<IDocument> ownerDocumentProvider)
            : base(id)
        {
            Part = part;
            // Both collectors are virtual but run only when Value is first read, not here. An
            // override can therefore use fields that the subclass constructor sets, provided
            // nothing reads the lists during construction.
            Parameters = new Lazy<List<ParameterAdapter>>(CollectParameters);
            this.ownerDocumentProvider = ownerDocumentProvider;
            datafileLinks = new Lazy<List<ModelDataFileLinkBaseAdapter>>(CollectDatafileLinks);
        }

        /// <summary>
        /// The default is an empty list. The list an override returns is the one
        /// DM_AddParameterBase later appends to and re-sorts.
        /// </summary>
        protected virtual List<ParameterAdapter> CollectParameters()
        {
            return new List<ParameterAdapter>();
        }

        protected virtual List<ModelDataFileLinkBaseAdapter> CollectDatafileLinks()
        {
            return new List<ModelDataFileLinkBaseAdapter>();
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eImplementation;
        }

        public void AddModelDataFileLink(ModelDataFileLinkBaseAdapter modelLink)
        {
            datafileLinks.Value.Add(modelLink);
        }

        /// <summary>
        /// Orders first by the BaseAdapter ordering, then by model name with the alphanumeric
        /// comparator, then by part ID in descending order.
        /// </summary>
        public static int Compare(ImplementationBaseAdapter implementationBase1, ImplementationBaseAdapter implementationBase2)
        {
            int num = BaseAdapter.Compare(implementationBase1, implementationBase2);
            if (num != 0) return num;
            num = AlphaNumericComparatorFast.Instance.Compare(implementationBase1.DM_ModelName(), implementationBase2.DM_ModelName());
            if (num != 0) return num;
            // The operands are reversed so that higher part IDs sort first. For example, IDs 1 and
            // 3 give 3 - 1 = 2, so the implementation on part 3 comes before the one on part 1.
            return implementationBase2.Part.DM_PartID() - implementationBase1.Part.DM_PartID();
        }

        public override IParameter DM_Parameters(int argIndex)
        {
            return Parameters.Value[argIndex];
        }

        public override int DM_ParameterCount()
        {
            return Parameters.Value.Count;
        }

        public override string DM_LongDescriptorString()
        {
            // For example, a model named M1 of type T gives "Model M1(T)".
            return "Model " + DM_ModelName() + "(" + DM_ModelType() + ")";
        }

        public override string DM_ShortDescriptorString()
        {
            // With a part, the part's display designator and a space are prefixed. Without one,
            // only "name:type" is returned.
            if (Part != null)
            {
                return Part.DM_FullLogicalDesignatorForDisplay() + " " + DM_ModelName() + ":" + DM_ModelType();
            }
            return DM_ModelName() + ":" + DM_ModelType();
        }

        public override IDocument DM_OwnerDocument()
        {
            return ownerDocumentProvider();
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            // Reports ePCBLib as the object kind whatever DM_ModelType returns.
            return TWorkspaceObjectId.ePCBLib;
        }

        public override string DM_GetStringParameterValue(string argParameterName)
        {
            // Returns null when no parameter has the given name.
            return DM_GetParameterByName(argParameterName)?.DM_Value();
        }

        public override IParameter DM_GetParameterByName(string argParameterName)
        {
            // Names are compared ordinally, ignoring case. If several parameters differ only in
            // case, the first one in sorted order is returned.
            return Parameters.Value.FirstOrDefault((ParameterAdapter p) => string.Equals(p.DM_Name(), argParameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void DM_AddParameterBase(string argName, string argValue)
        {
            ParameterInfo info = new ParameterInfo(argName, argValue);
            ParameterAdapter item = new ParameterAdapter(Layer3Id.Create(), info, this, null);
            Parameters.Value.Add(item);
            // The list is re-sorted after every add, so it stays in ParameterAdapter.Compare
            // order. Indices passed to DM_Parameters can point to a different parameter after an
            // add.
            Parameters.Value.Sort(ParameterAdapter.Compare);
        }

        public virtual int DM_DatafileCount()
        {
            return datafileLinks.Value.Count;
        }

        public virtual string DM_DatafileLocation(int index)
        {
                // Each indexed datafile accessor uses the List indexer directly. An index outside
                // 0..DM_DatafileCount()-1 throws ArgumentOutOfRangeException.
                return datafileLinks.Value[index].GetDatafileLocation();
        }

        public virtual string DM_DatafileEntity(int index)
        {
                return datafileLinks.Value[index].GetDatafileEntity();
        }

        public virtual string DM_DatafileKind(int index)
        {
                return datafileLinks.Value[index].GetDatafileKind();
        }

        public virtual void DM_SetDatafileLocation(int index, string location)
        {
                datafileLinks.Value[index].SetDatafileLocation(location);
        }

        public virtual void DM_SetDatafileEntity(int index, string entity)
        {
                datafileLinks.Value[index].SetDatafileEntity(entity);
        }

        public virtual void DM_SetDatafileKind(int index, string kind)
        {
            datafileLinks.Value[index].SetDatafileKind(kind);
        }

        /// <summary>
        /// Grows the list by appending blank static links, or shrinks it by removing from the end,
        /// so surviving links keep their indices. For example, with 3 links, a count of 5 appends 2
        /// blank links and a count of 1 removes indices 2 and 1. A count of 0 clears the list.
        /// </summary>
        public void DM_SetDatafileCount(int count)
        {
            if (datafileLinks.Value.Count < count)
            {
                int num = count - datafileLinks.Value.Count;
                for (int i = 0; i < num; i++)
                {
                    datafileLinks.Value.Add(new ModelDataFileLinkStaticAdapter());
                }
                return;
            }

            int num2 = datafileLinks.Value.Count - count;
            for (int j = 0; j < num2; j++)
            {
                datafileLinks.Value.RemoveAt(datafileLinks.Value.Count - 1);
            }
        }

        /// <summary>
        /// foundIn receives the source library path and the return value is the library path. When
        /// the needed library service is unavailable, the method returns an empty string and leaves
        /// foundIn untouched.
        /// </summary>
        public virtual string DM_DatafileFullPath(int index, string entityName, string fileKind, ref string foundIn)
        {
            // In both branches this receives the resolved library path, and it is what the method
            // returns.
            string empty;
            if (DM_UseComponentLibrary())
            {
                ILibraryInterface libraryInterface = EdpUtils.GetLibraryInterface();
                if (libraryInterface == null)
                {
                    return string.Empty;
                }

                string libReferenceOrVaultGuid = Part.DM_VaultGUID();
                string libRevIdOrRevGuid = Part.DM_RevisionGUID();
                // The vault and revision GUIDs are used only when both are present. If either is
                // empty, the part's library identifier and design item ID are used as the pair
                // instead.
                if (string.IsNullOrEmpty(libReferenceOrVaultGuid) || string.IsNullOrEmpty(libRevIdOrRevGuid))
                {
                    libReferenceOrVaultGuid = Part.DM_LibraryIdentifier();
                    libRevIdOrRevGuid = Part.DM_DesignItemID();
                }
                libraryInterface.FindComponentAndModelLibraryPath(Part.DM_LibIdentifierKind(), libReferenceOrVaultGuid, libRevIdOrRevGuid, GetModelRevisionGUID(), DM_ModelName(), DM_ModelType(), out foundIn, out empty);
            }
            else
            {
                var libraryManager = EDP.Utils.LoadIntegratedLibraryManager();
                if (libraryManager == null)
                {
                    return string.Empty;
                }
                // With no datafile links, the search uses the reference-name identifier kind with
                // an empty library identifier. Otherwise it uses the identifier kind and
                // identifier of link 0, whatever index was passed.
                if (DM_DatafileCount() == 0)
                {
                    foundIn = libraryManager.FindDatafileEntitySourceLibraryPath(RT_Library.TLibIdentifierKind.eReferenceNameLibIdentifierKind, "", entityName, fileKind);
                    empty = libraryManager.FindDatafileEntityLibraryPath(RT_Library.TLibIdentifierKind.eReferenceNameLibIdentifierKind, "", entityName, fileKind);
                }
                else
                {
                    var libIdentifierKind = DM_DatafileLibIdentifierKind(0);
                    string libIdentifier = DM_DatafileLibraryIdentifier(0);
                    foundIn = libraryManager.FindDatafileEntitySourceLibraryPath(libIdentifierKind, libIdentifier, entityName, fileKind);
                    empty = libraryManager.FindDatafileEntityLibraryPath(libIdentifierKind, libIdentifier, entityName, fileKind);
                }
            }
            return empty;
        }

        public virtual bool DM_IntegratedModel()
        {
            // True only when there is a part and its source library name passes
            // IsIntegratedLibrary.
            return Part != null && Part.DM_SourceLibraryName().IsIntegratedLibrary();
        }

        public bool DM_DatalinksLocked()
        {
            // Datafile links count as locked exactly when the component library is in use.
            return DM_UseComponentLibrary();
        }

        public IPart DM_Part()
        {
            return Part;
        }

        /// <summary>
        /// The default is no port map. DM_PortMapList returns whatever an override of this method
        /// produces.
        /// </summary>
        public virtual string DM_PortMap()
        {
            return null;
        }

        public string DM_PortMapList()
        {
            return DM_PortMap();
        }

        public virtual RT_Library.TLibIdentifierKind DM_DatafileLibIdentifierKind(int index)
        {
                return datafileLinks.Value[index].GetDatafileLibIdentifierKind();
        }

        public virtual string DM_DatafileLibraryIdentifier(int index)
        {
                return datafileLinks.Value[index].GetDatafileLibraryIdentifier();
        }

        #region Functions that should be implemented in concrete classes
        /// <summary>
        /// DM_UseComponentLibrary chooses which branch DM_DatafileFullPath takes, and
        /// GetModelRevisionGUID is passed into the component-library lookup there.
        /// </summary>
        public abstract string GetModelItemGUID();
        public abstract string GetModelVaultGUID();
        public abstract string GetModelRevisionGUID();
        public abstract void SetIsCurrent(bool value);
        public abstract void CopyFrom(ISch_Implementation implementation, bool clearSchEntity);
        public abstract IComponentImplementation Replicate(IDocument sourceDocument, bool clearSCHEntity,
            PartAdapter part = null);
        public abstract string DM_Description();
        public abstract string DM_ModelName();
        public abstract string DM_ModelType();
        public abstract bool DM_IsCurrent();
        public abstract bool DM_UseComponentLibrary();
        public abstract void DM_SetUseComponentLibrary(bool value);
        #endregion
    }
}
