/*
 * Holds the settings of one model implementation attached to a schematic object: model name and
 * type, vault, item and revision identifiers, description, location and several flags. It also
 * owns a datafile link list and an implementation map, both created in the constructor. When
 * saving, parameter children are moved into a temporary parameter list so they are written after
 * the implementation, then moved back. Copying is split in two: CopyFieldsTo copies scalar fields
 * and datafile links, and CopyAdditionalFieldsTo replicates the map's definers into the
 * destination's map.
 */
using System;

using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects.Types;
using Melnotro.Sch.DataModel.Schematic;

using RT_SchDataModel;

using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataImplementation : SchDataContainer, ISchDataImplementation
    {
        private bool databaseModel;
        private ISchDataModelDatafileLinkList datafileLinkList;
        private string description;
        private bool integratedModel;
        private bool isCurrent;
        private string location;
        private ISchDataImplementationMap map;
        private string modelItemGUID;
        private string modelName;
        private string modelRevisionGUID;
        private string modelType;
        private string modelVaultGUID;
        private bool useComponentLibrary;

        public SchDataImplementation(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            // Both helpers exist from construction, so GetDatafileLinkList and GetMap return
            // non-null until SetMap is given null.
            this.datafileLinkList = new SchDataModelDatafileLinkList();
            // The map starts with no owner; on load SchDataImplementationMap.UpdateOwner can
            // replace it through SetMap with the map read from file.
            this.map = new SchDataImplementationMap(null, TObjectId.eImplementationMap);
        }

        public bool GetDatabaseModel()
        {
            return this.databaseModel;
        }

        public ISchDataModelDatafileLinkList GetDatafileLinkList()
        {
            return this.datafileLinkList;
        }

        public string GetDescription()
        {
            return this.description;
        }

        public bool GetIntegratedModel()
        {
            return this.integratedModel;
        }

        public bool GetIsCurrent()
        {
            return this.isCurrent;
        }

        public string GetLocation()
        {
            return this.location;
        }

        public ISchDataImplementationMap GetMap()
        {
            return this.map;
        }

        public string GetModelItemGUID()
        {
            return this.modelItemGUID;
        }

        public string GetModelName()
        {
            return this.modelName;
        }

        public string GetModelRevisionGUID()
        {
            return this.modelRevisionGUID;
        }

        public string GetModelType()
        {
            return this.modelType;
        }

        public string GetModelVaultGUID()
        {
            return this.modelVaultGUID;
        }

        public bool GetUseComponentLibrary()
        {
            return this.useComponentLibrary;
        }

        public void SetDatabaseModel(bool argValue)
        {
            this.databaseModel = argValue;
        }

        public void SetDescription(string argValue)
        {
            this.description = argValue;
        }

        public void SetIntegratedModel(bool argValue)
        {
            this.integratedModel = argValue;
        }

        public void SetIsCurrent(bool argValue)
        {
            this.isCurrent = argValue;
        }

        public void SetLocation(string argValue)
        {
            this.location = argValue;
        }

        public void SetMap(ISchDataImplementationMap argValue)
        {
            this.map = argValue;
        }

        public void SetModelItemGUID(string argValue)
        {
            this.modelItemGUID = argValue;
        }

        public void SetModelName(string argValue)
        {
            this.modelName = argValue;
        }

        public void SetModelRevisionGUID(string argValue)
        {
            this.modelRevisionGUID = argValue;
        }

        public void SetModelType(string argValue)
        {
            this.modelType = argValue;
        }

        public void SetModelVaultGUID(string argValue)
        {
            this.modelVaultGUID = argValue;
        }

        public void SetUseComponentLibrary(bool argValue)
        {
            this.useComponentLibrary = argValue;
        }

        /// <summary>
        /// Runs base processing first, then passes the map to the same processor with the same
        /// filter.
        /// </summary>
        public override void ProcessFieldObjects(Interfaces.ISchDataObjectProcessor processor, Interfaces.ISchDataObjectFilter filter)
        {
            base.ProcessFieldObjects(processor, filter);
            processor.ProcessObject(this.map, filter);
        }

        /// <summary>
        /// If no owner is found in the list, this returns early and base.UpdateOwner is never
        /// called. If the owner is an implementation list, its save index becomes this object's
        /// owner index. Any other owner type skips that step but still reaches base.
        /// </summary>
        public override void UpdateOwner(ISchDataObjectList argList)
        {
            ISchDataObject ownerFromList = this.GetOwnerFromList(argList);
            if (ownerFromList == null)
            {
                return;
            }
            ISchDataImplementationList implementationList = ownerFromList as ISchDataImplementationList;
            if (implementationList != null)
            {
                this.SetOwnerIndexForSave(implementationList.GetOwnerIndexForSave());
            }
            base.UpdateOwner(argList);
        }

        public override void AddToListForSave(ISchDataObjectList argBaseList, ISchDataObjectList argAdditionalList)
        {
            // This is a temporary list that exists only for this save call and gathers the
            // parameters that sit directly under this implementation.
            SchDataParameterList list = new SchDataParameterList(null, TObjectId.eParameterList);
            SchDataIterator sch_iterator = new SchDataIterator(this);
            sch_iterator.SetDepth(TLookupDepth.eSelf);
            sch_iterator.AddObjectIdFilter(SchDataConsts.ParameterObjectSet);
            foreach (ISchDataObject parameter in sch_iterator)
            {
                list.Add(parameter);
                // Each parameter is detached here so base.AddToListForSave does not write it as a
                // child of the implementation.
                this.Remove(parameter);
            }
            // The owner index is the list count before base adds anything. For example, if
            // argBaseList already holds 5 objects, the parameter list points at index 5, where
            // this implementation is then appended.
            list.SetOwnerIndexForSave(argBaseList.Count());
            base.AddToListForSave(argBaseList, argAdditionalList);
            // Called after base, so the parameter list and its contents follow the implementation
            // in argBaseList.
            list.AddToListForSave(argBaseList, argAdditionalList);
            SchDataIterator iterator2 = new SchDataIterator(list);
            iterator2.SetDepth(TLookupDepth.eSelf);
            iterator2.AddObjectIdFilter(SchDataConsts.ParameterObjectSet);
            // Moves every parameter back from the temporary list, so this container again holds
            // its parameters after the save.
            foreach (ISchDataObject savedParameter in iterator2)
            {
                list.Remove(savedParameter);
                this.Add(savedParameter);
            }
        }

        /// <summary>
        /// If the target is not an implementation, it gets only the base fields. Location, the
        /// database and integrated flags and the map are not copied here. Datafile links are
        /// assigned into the target's own list instead of sharing this list.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            ISchDataImplementation implementation = argDataObject as ISchDataImplementation;
            if (implementation == null)
            {
                return;
            }
            implementation.SetDescription(this.description);
            implementation.SetUseComponentLibrary(this.useComponentLibrary);
            implementation.SetModelName(this.modelName);
            implementation.SetModelType(this.modelType);
            implementation.SetIsCurrent(this.isCurrent);
            implementation.SetModelVaultGUID(this.modelVaultGUID);
            implementation.SetModelItemGUID(this.modelItemGUID);
            implementation.SetModelRevisionGUID(this.modelRevisionGUID);
            implementation.GetDatafileLinkList().Assign(this.datafileLinkList);
        }

        /// <summary>
        /// Unlike CopyFieldsTo, a destination of the wrong type throws instead of being skipped.
        /// </summary>
        public override void CopyAdditionalFieldsTo(ISchDataObject destination)
        {
            ISchDataImplementation implementation;
            if (((implementation = destination as ISchDataImplementation) == null))
            {
                throw new ArgumentException(string.Format("Expected ISchDataImplementation type: {0}", destination.GetType()), "destination");
            }
            base.CopyAdditionalFieldsTo(destination);
            SchDataIterator objectIterator = new SchDataIterator(this.GetMap());
            objectIterator.SetDepth(TLookupDepth.eSelf);
            objectIterator.AddObjectIdFilter(SchDataConsts.MapDefinerObjectSet);
            ISchDataImplementationMap implMap = implementation.GetMap();
            // Only definers directly in this map are visited. Each replica is flagged as not in a
            // container and added with Add rather than AddMapDefiner, so it is not checked against
            // definers already in the destination map.
            foreach (ISchDataObject mapDefiner in objectIterator)
            {
                ISchDataObject replica = mapDefiner.Replicate();
                replica.SetInContainer(false);
                implMap.Add(replica);
            }
        }

        /// <summary>
        /// Always true for implementations, whatever their state.
        /// </summary>
        public override bool HandleNeeded()
        {
            return true;
        }
    }
}
