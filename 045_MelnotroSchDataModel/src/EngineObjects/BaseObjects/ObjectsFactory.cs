/*
 * Creates schematic data objects through one shared instance that owns a Defaults object, which
 * both builds new objects by id and keeps the global default objects. New objects come from
 * CreateObject, which throws when Defaults yields null. Global copies are replicas of a default
 * object made through I_Replicate_ForgetOriginal. The factory also exposes a thread-safe map from
 * document id to document.
 */
using RT_SchDataModel;
using Rt_Schematic;
using System;
using System.Collections.Concurrent;
using Melnotro.Sch.DataModel.Defaults;
using Melnotro.Sch.DataModel.Utils;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.BaseObjects
{
    public class ObjectsFactory : IObjectsFactory
    {
        /// <summary>
        /// The dictionary is keyed by document id, and within this class it is only read, in
        /// GetSchDocumentBySchDocID.
        /// </summary>
        public ConcurrentDictionary<int, ISch_Document> DocumentsMap { get; } = new ConcurrentDictionary<int, ISch_Document>();
        private readonly Defaults.Defaults defaults;

        private ObjectsFactory()
        {
            defaults = new Defaults.Defaults();
        }

        /// <summary>
        /// The private constructor plus this static property give one factory, and one Defaults,
        /// for the whole process.
        /// </summary>
        public static ObjectsFactory Instance { get; } = new ObjectsFactory();

        public ISch_BasicContainer CreateObjectByDataObject(ISchDataObject dataObject, TUnitSystem unitSystem)
        {
            // The as-cast gives null for any result that is not a SchBasicContainer; in that case
            // no defaults are applied and null is returned.
            var ret = CreateObject(dataObject.GetObjectID(), dataObject) as SchBasicContainer;
            ret?.SetState_Default(unitSystem, true, true);
            return ret;
        }

        private ISch_BasicContainer CreateObject(TObjectId objectId, ISchDataObject dataObject, TExtendedObjectId extendedObjectId = TExtendedObjectId.eObject)
        {
            // Throwing here instead of returning null means CreateObjectById and
            // CreateObjectByBinaryFileCode never return null.
            ISch_BasicContainer @object = defaults.CreateObject(objectId, dataObject, extendedObjectId);
            if (@object == null)
                throw new Exception($"Invalid ObjectId: {objectId} ExtendedObjectId: {extendedObjectId}");

            return @object;
        }

        public ISch_Document GetSchDocumentBySchDocID(int schDocID)
        {
            // Returns null for an unknown id instead of throwing.
            if (!DocumentsMap.TryGetValue(schDocID, out var doc))
            {
                return null;
            }

            return doc;
        }

        public ISch_BasicContainer GetGlobalObject(TObjectId objectId, TUnitSystem unitSystem, TExtendedObjectId extendedObjectId = TExtendedObjectId.eObject) => defaults.GetGlobalObject(objectId, unitSystem);

        /// <summary>
        /// Gives null if the global object is missing or does not implement IBasicContainer.
        /// </summary>
        public ISch_BasicContainer GetGlobalCopy(TObjectId objectId, TUnitSystem unitSystem, TExtendedObjectId extendedObjectId) => (GetGlobalObject(objectId, unitSystem, extendedObjectId) as SCHInterfaces.IBasicContainer)?.I_Replicate_ForgetOriginal() as ISch_BasicContainer;

        public ISch_BasicContainer CreateObjectById(TObjectId objectId, TExtendedObjectId extendedObjectId = TExtendedObjectId.eObject) => CreateObject(objectId, null, extendedObjectId);

        public void SaveDefaultPrimitives (string fileName)
        {
	        defaults.SaveDefaultPrimitives(fileName);
        }

        public void LoadDefaultPrimitives (string fileName)
        {
	        defaults.LoadDefaultPrimitives(fileName);
        }

        public void CreateGlobalObjects ()
        {
	        defaults.CreateGlobalObjects();
        }

        /// <summary>
        /// The double cast through object lets the replica be returned as T; a null global object
        /// yields a null result.
        /// </summary>
        public T GetGlobalCopy<T>(TObjectId objectId, TUnitSystem unitSystem) where T : SCHInterfaces.IBasicContainer => (T)(object)((SCHInterfaces.IBasicContainer)GetGlobalObject(objectId, unitSystem))?.I_Replicate_ForgetOriginal();

        public ISch_BasicContainer CreateObjectByBinaryFileCode(int binaryFileCode)
        {
            // Maps the binary file code to an object id, then creates a fresh object with no data
            // object behind it.
            var objId = RtSchematicExt.GetObjectIdForBinCode(binaryFileCode);
            return CreateObjectById(objId);
        }
    }
}
