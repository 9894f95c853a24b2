/*
 * Keeps an in-memory DataContext of types, type extensions, entities and entity extensions, and
 * exposes DTO-based query and edit methods over it. The file constructor loads from the storage
 * file, falls back to the ".bak" file and finally to empty collections; the stream constructor
 * loads once and stays read-only. Construction builds a child DI container, and InitializeCore
 * fills it with serializers, mappers and validators that loading, saving and validation then
 * resolve. Each edit runs inside a BeginScope scope. The overrides validate added or modified
 * objects, write the file before an outer commit when tracked objects changed, and write it again
 * when that outer scope rolls back after a save.
 */
using System;
using System.IO;
using System.Transactions;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Validation;

using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Service.Configuration;
using Melnotro.ExtensibleLibraries.Service.IO;
using Melnotro.ExtensibleLibraries.Service.Security;

namespace Melnotro.ExtensibleLibraries.Service
{
    /// <summary>
    /// Shared state is DataContext plus the tracker built in CreateDataContextTracker; every public
    /// edit method changes it only inside a scope, and persistence happens through the commit and
    /// rollback overrides rather than in the edit methods themselves.
    /// </summary>
    public class ExtensibleLibraryService : TransactionalDataSourceBase, IExtensibleLibraryService
    {
        /// <summary>
        /// The path must be non-empty. The backup path swaps the extension, for example
        /// "data/lib.json" gives "data/lib.bak". Initialize runs before any load, since loading
        /// resolves serializers from the container and fills DataContext.
        /// </summary>
        public ExtensibleLibraryService(string storageFilePath, IDIContainer dicontainer, bool isReadOnly = false) : this(dicontainer, isReadOnly)
        {
            if (string.IsNullOrEmpty(storageFilePath))
                throw new ArgumentException("Storage path can not be empty", nameof(storageFilePath));

            StorageFilePath = storageFilePath;
            StorageBackupFilePath = Path.ChangeExtension(storageFilePath, ".bak");

            Initialize();
            // Load order is main file, then backup, then empty collections; both loaders return
            // false on a missing file or on any read or deserialize error, so construction does
            // not fail on bad storage.
            if (!LoadData() && !RestoreBackupData())
                LoadDefaultData();
            // The same ResetChanges call follows each save in OnBeforeOuterCommit; here it runs
            // once after whichever source supplied the data.
            ResetChanges();
        }

        /// <summary>
        /// Always read-only, because true is passed for isReadOnly. Unlike the file constructor, a
        /// deserialize failure here is not caught and escapes to the caller.
        /// </summary>
        public ExtensibleLibraryService(Stream stream, IDIContainer dicontainer) : this(dicontainer, true)
        {
            stream = stream ?? throw new ArgumentNullException(nameof(stream));

            Initialize();
            LoadData(stream);
            ResetChanges();
        }

        /// <summary>
        /// A child container holds this instance's registrations so they stay out of the parent.
        /// The service registers itself as a singleton, and each resolved IAuthorizationManager is
        /// a new AuthorizationManager given this instance's IsReadOnly through the constructor
        /// override.
        /// </summary>
        protected ExtensibleLibraryService(IDIContainer dicontainer, bool isReadOnly) : base(dicontainer.TryResolve<IMessenger>(), true)
        {
            IsReadOnly = isReadOnly;
            DIContainer = dicontainer.CreateChildContainer();
            DIContainer.Configure(config =>
            {
                config.RegisterInstance(this, LifetimePolicy.Singleton);
                config.RegisterType<IAuthorizationManager, AuthorizationManager>(LifetimePolicy.Transient, new CtorParameterOverride("isReadOnly", IsReadOnly));
            });
        }

        /// <summary>
        /// base.InitializeCore runs first, and then the current DataContext is registered. The
        /// three Configure steps must run before the resolves below, because those resolves read
        /// what the Configure steps registered in the container.
        /// </summary>
        protected override void InitializeCore()
        {
            base.InitializeCore();
            DIContainer.Configure(config => { config.RegisterInstance<DataContext>(DataContext, LifetimePolicy.Singleton); });

            ConfigureSerializers();
            ConfigureMappers();
            ConfigureValidators();

            DataContextSerializers = DIContainer.ResolveAll<IDataContextSerializer>();
            var mapperProvider = DIContainer.Resolve<IMapperProvider>();
            // Three mappers are taken from one provider by Config keys: DTO to data object
            // (Add/Update), data object to DTO (queries), and data object to data object.
            DtoToDCMapper = mapperProvider.GetMapper(Config.DtoToDCMapping);
            DCToDtoMapper = mapperProvider.GetMapper(Config.DCToDtoMapping);
            DCToDCMapper = mapperProvider.GetMapper(Config.DCToDCMapping);

            ValidatorProvider = DIContainer.Resolve<IValidatorProvider>();
        }

        /// <summary>
        /// The child container is disposed after the base, releasing the instances this service
        /// registered.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            DIContainer.Dispose();
        }

        public string StorageFilePath { get; }
        public string StorageBackupFilePath { get; }
        public bool IsReadOnly { get; }

        IDIContainer DIContainer { get; }
        
        IEnumerable<IDataContextSerializer> DataContextSerializers { get; set; }
        IValidatorProvider ValidatorProvider { get; set; }

        internal IMapper DtoToDCMapper { get; set; }
        internal IMapper DCToDtoMapper { get; set; }
        internal IMapper DCToDCMapper { get; set; }
        /// <summary>
        /// The cast holds because CreateDataContext always returns a DataContext.
        /// </summary>
        internal DataContext DataContext => (DataContext)base.DataContext;

        protected override object CreateDataContext()
        {
            return new DataContext();
        }

        /// <summary>
        /// The tracker follows four paths from the root: enum values of the properties of types and
        /// of type extensions, and the property collections of entities and of entity extensions.
        /// </summary>
        protected override ObjectGraphTracker CreateDataContextTracker()
        {
            return ObjectGraphTracker.Create(DataContext, dc => dc.Types.Select(t => t.Properties.Select(p => p.EnumValues))
                                                                 , dc => dc.TypeExtensions.Select(te => te.Properties.Select(p => p.EnumValues))
                                                                 , dc => dc.Entities.Select(e => e.Properties)
                                                                 , dc => dc.EntityExtensions.Select(e => e.Properties));
        }

        /// <summary>
        /// Virtual hooks let a subclass register other serializers, mappers or validators; by
        /// default each one delegates to Config.
        /// </summary>
        protected virtual void ConfigureSerializers()
        {
            Config.ConfigureSerializers(DIContainer);
        }

        protected virtual void ConfigureMappers()
        {
            Config.ConfigureMappers(DIContainer);
        }

        protected virtual void ConfigureValidators()
        {
            Config.ConfigureValidators(DIContainer);
        }

        /// <summary>
        /// Returns true only if the storage file exists and deserializes. An older Version triggers
        /// two steps: copy the file aside, then save it back in the current format.
        /// </summary>
        bool LoadData()
        {
            try
            {
                if (File.Exists(StorageFilePath))
                {
                    using (var fileStream = File.OpenRead(StorageFilePath))
                    {
                        LoadData(fileStream);
                        // make backup for previous version
                        if (DataContext.Version < DataContext.CurrentVersion)
                        {
                            // Example: "C:\lib\store.dat" loaded with Version 2 is copied to
                            // "C:\lib\store_2.bak". Overwrite is false, so an existing copy for
                            // that version is kept; any copy failure is ignored.
                            var backupFilename = Path.GetFileNameWithoutExtension(StorageFilePath) + $"_{DataContext.Version}.bak";
                            var backupFilepath = Path.Combine(Path.GetDirectoryName(StorageFilePath), backupFilename);
                            try { File.Copy(StorageFilePath, backupFilepath, false);  } catch { }
                        }
                    }
                    // if previous version => upgrade storage to current version
                    if (DataContext.Version < DataContext.CurrentVersion)
                    {
                        // Version is raised before saving so the file is written as current. Save
                        // ignores read-only and skips the rotating backup, and a save failure is
                        // swallowed, so the load still counts as successful.
                        DataContext.Version = DataContext.CurrentVersion;
                        try { SaveData(true, true); } catch { }
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                // Any read or deserialize failure counts as "not loaded", so the
                // constructor moves on to the backup.
                return false;
            }
        }

        /// <summary>
        /// The stream must be seekable, because Position is reset. Serializers are tried newest
        /// Version first, and the stream is rewound before CanDeserialize and again before
        /// Deserialize, because the probe may advance it.
        /// </summary>
        void LoadData(Stream stream)
        {
            var origPos = stream.Position;
            var serializers = DIContainer.ResolveAll<IDataContextSerializer>().OrderByDescending(x => x.Version);
            Exception lastException = null;
            foreach (var serializer in serializers)
            {
                try
                {
                    stream.Position = origPos;
                    if (!serializer.CanDeserialize(stream))
                        continue;
                    stream.Position = origPos;
                    serializer.Deserialize(stream, DataContext);
                    return;
                }
                catch (Exception e)
                {
                    // A throwing serializer does not stop the loop; the next older one is tried
                    // and only the last error is kept.
                    lastException = e;
                }
            }
            // Reached when no serializer accepted the stream; the inner exception is the last
            // failure, or null if every serializer declined through CanDeserialize.
            throw new Exception("Can not deserialize extensible library", lastException);
        }

        /// <summary>
        /// Writes are refused on a read-only instance unless ignoreReadOnly is set, which only the
        /// version upgrade in LoadData does. The writer is the highest-Version serializer that can
        /// serialize the current DataContext.
        /// </summary>
        private void SaveData(bool withoutBackup = false, bool ignoreReadOnly = false)
        {
            if (IsReadOnly && !ignoreReadOnly)
                throw new InvalidOperationException("Extensible entity local service is read-only");

            var serializer = DIContainer.ResolveAll<IDataContextSerializer>().Where(x => x.CanSerialize(DataContext)).OrderByDescending(x => x.Version).FirstOrDefault();
            if (serializer == null)
                throw new Exception("Can not serialize extensible library");
            Action<FileStream> write = (fs) =>
            {
                serializer.Serialize(fs, DataContext);
            };

            // withoutBackup writes straight into a truncated storage file; otherwise FileHelper
            // gets both the storage and backup paths.
            if (withoutBackup)
            {
                using (FileStream file = File.Create(StorageFilePath))
                    write(file);
            }
            else
                FileHelper.SaveToFileWithBackup(StorageFilePath, StorageBackupFilePath, write);
        }

        /// <summary>
        /// Empties all four collections without a scope, so the clearing goes through no scope; the
        /// constructor then calls ResetChanges.
        /// </summary>
        void LoadDefaultData()
        {
            DataContext.Types.Clear();
            DataContext.TypeExtensions.Clear();
            DataContext.Entities.Clear();
            DataContext.EntityExtensions.Clear();
        }

        /// <summary>
        /// Loads the ".bak" file into DataContext without the version upgrade that LoadData() does;
        /// a missing file or any error gives false.
        /// </summary>
        bool RestoreBackupData()
        {
            try
            {
                if (File.Exists(StorageBackupFilePath))
                {
                    using (var fileStream = File.OpenRead(StorageBackupFilePath))
                    {
                        LoadData(fileStream);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A save happens only when the tracker reports affected objects, so a commit with no
        /// changes leaves the file alone. The scope item records the save for OnAfterRollback, and
        /// ResetChanges runs only after SaveData returns.
        /// </summary>
        protected override void OnBeforeOuterCommit(IDataTransactionScope scope)
        {
            base.OnBeforeOuterCommit(scope);

            if (DataStateTracker.HasAffectedObjects())
            {
                SaveData();
                scope.Items["DataWasSaved"] = true;
                ResetChanges();
            }
        }

        /// <summary>
        /// Only the outer scope reacts. If OnBeforeOuterCommit had already written the file, the
        /// current DataContext is written again without the backup step.
        /// </summary>
        protected override void OnAfterRollback(IDataTransactionScope scope)
        {
            base.OnAfterRollback(scope);

            if (scope.IsOuter)
            {
                object dataWasSaved;
                scope.Items.TryGetValue("DataWasSaved", out dataWasSaved);
                // The type test covers a missing key (null) and any non-bool value; only a stored
                // true triggers the rewrite.
                if (dataWasSaved is bool && (bool)dataWasSaved)
                    SaveData(true);
            }
        }

        /// <summary>
        /// Checks only objects of the four kinds that are added or modified and not removed in this
        /// scope. Old results for each object are cleared before revalidating, so fixed errors
        /// disappear.
        /// </summary>
        protected override void ValidateDataContext(IDataTransactionScope scope)
        {
            var dataStateTracker = GetScopeDataStateTracker(scope);
            foreach (var typeMetadata in dataStateTracker.GetObjectsInState<TypeMetadata>(x => (x.IsAdded || x.IsModified) && !x.IsRemoved))
            {
                ValidationResult.ClearForTarget(typeMetadata);
                // GetValidatorFor may return null, and then that object is skipped through the
                // null-conditional call.
                var result = ValidatorProvider.GetValidatorFor<TypeMetadata, DataContext>(typeMetadata, DataContext)?.Validate();
                if (result != null)
                    ValidationResult.Merge(result);
            }
            foreach (var typeMetadata in dataStateTracker.GetObjectsInState<TypeExtensionMetadata>(x => (x.IsAdded || x.IsModified) && !x.IsRemoved))
            {
                ValidationResult.ClearForTarget(typeMetadata);
                var result = ValidatorProvider.GetValidatorFor<TypeExtensionMetadata, DataContext>(typeMetadata, DataContext)?.Validate();
                if (result != null)
                    ValidationResult.Merge(result);
            }
            foreach (var entity in dataStateTracker.GetObjectsInState<Entity>(x => (x.IsAdded || x.IsModified) && !x.IsRemoved))
            {
                ValidationResult.ClearForTarget(entity);
                var result = ValidatorProvider.GetValidatorFor<Entity, DataContext>(entity, DataContext)?.Validate();
                if (result != null)
                    ValidationResult.Merge(result);
            }
            foreach (var entityExtension in dataStateTracker.GetObjectsInState<EntityExtension>(x => (x.IsAdded || x.IsModified) && !x.IsRemoved))
            {
                ValidationResult.ClearForTarget(entityExtension);
                var result = ValidatorProvider.GetValidatorFor<EntityExtension, DataContext>(entityExtension, DataContext)?.Validate();
                if (result != null)
                    ValidationResult.Merge(result);
            }
            // Errors from all four kinds are collected before throwing. The exception carries a
            // clone of the shared ValidationResult, which later runs keep clearing and merging
            // into.
            if (ValidationResult.HasErrors)
                throw new ValidationException((IValidationResult)ValidationResult.Clone());
        }

        /// <summary>
        /// Clearing inside a scope lets the tracked removals be validated and saved when the outer
        /// scope commits.
        /// </summary>
        public void ClearAll()
        {
            using (var scope = BeginScope())
            {
                DataContext.Types.Clear();
                DataContext.TypeExtensions.Clear();
                DataContext.Entities.Clear();
                DataContext.EntityExtensions.Clear();
                scope.Complete();
            }
        }

        /// <summary>
        /// Removes entities and entity extensions but keeps type and type extension definitions.
        /// </summary>
        public void ClearAllEntities()
        {
            using (var scope = BeginScope())
            {
                DataContext.Entities.Clear();
                DataContext.EntityExtensions.Clear();
                scope.Complete();
            }
        }

        /// <summary>
        /// Matches only direct subtypes by BaseTypeId, not descendants further down. ToList runs
        /// the mapping now, so the result does not follow later changes.
        /// </summary>
        public IEnumerable<TypeMetadataDto> GetInheritedTypes(Guid baseTypeId)
        {
            return DataContext.Types.Where(x => x.BaseTypeId.Equals(baseTypeId)).Select(x => DCToDtoMapper.Map<TypeMetadataDto>(x)).ToList();
        }

        /// <summary>
        /// An unknown id passes GetOrDefault's default to the mapper instead of throwing.
        /// </summary>
        public TypeMetadataDto GetTypeMetadata(Guid typeId)
        {
            return DCToDtoMapper.Map<TypeMetadataDto>(DataContext.Types.Dictionary.GetOrDefault(typeId));
        }

        /// <summary>
        /// A duplicate Id throws before Complete, so the scope ends uncompleted.
        /// </summary>
        public void AddType(TypeMetadataDto type)
        {
            using (var scope = BeginScope())
            {
                if (DataContext.Types.Dictionary.GetOrDefault(type.Id) != null)
                    throw new ArgumentException($"Type already exists: {type.Id}", nameof(type));
                var typeMetadata = DtoToDCMapper.Map<TypeMetadata>(type);
                DataContext.AddType(typeMetadata);
                scope.Complete();
            }
        }

        /// <summary>
        /// The DTO is mapped onto the existing object in place, keeping its identity for the
        /// tracker, before DataContext.UpdateType is called.
        /// </summary>
        public void UpdateType(TypeMetadataDto type)
        {
            using (var scope = BeginScope())
            {
                var typeMetadata = DataContext.Types.Dictionary.GetOrDefault(type.Id);
                if (typeMetadata == null)
                    throw new ArgumentException($"Type not found: {type.Id}", nameof(type));
                DtoToDCMapper.Map(type, typeMetadata);
                DataContext.UpdateType(typeMetadata);
                scope.Complete();
            }
        }

        /// <summary>
        /// Unlike the other removers, the ArgumentException here names no parameter.
        /// </summary>
        public void RemoveType(Guid typeId)
        {
            using (var scope = BeginScope())
            {
                var typeMetadata = DataContext.Types.Dictionary.GetOrDefault(typeId);
                if (typeMetadata == null)
                    throw new ArgumentException($"Type not found: {typeId}");
                DataContext.RemoveType(typeMetadata);
                scope.Complete();
            }
        }
        /// <summary>
        /// Returns the first extension whose ExtendedTypeId matches, or null when none does.
        /// </summary>
        public TypeExtensionMetadataDto GetTypeExtensionMetadataForType(Guid typeId)
        {
            return DataContext.TypeExtensions.Where(x => x.ExtendedTypeId.Equals(typeId)).Select(x => DCToDtoMapper.Map<TypeExtensionMetadataDto>(x)).FirstOrDefault();
        }

        public IEnumerable<TypeExtensionMetadataDto> GetAllTypeExtensions()
        {
            return DataContext.TypeExtensions.Select(x => DCToDtoMapper.Map<TypeExtensionMetadataDto>(x)).ToList();
        }

        public TypeExtensionMetadataDto GetTypeExtensionMetadata(Guid typeExtensionId)
        {
            return DCToDtoMapper.Map<TypeExtensionMetadataDto>(DataContext.TypeExtensions.Dictionary.GetOrDefault(typeExtensionId));
        }

        /// <summary>
        /// Two rules: the extension Id must be new, and ExtendedTypeId must not name a type defined
        /// in this library, so only types outside it can be extended.
        /// </summary>
        public void AddTypeExtension(TypeExtensionMetadataDto typeExtension)
        {
            using (var scope = BeginScope())
            {
                if (DataContext.TypeExtensions.Dictionary.GetOrDefault(typeExtension.Id) != null)
                    throw new ArgumentException($"Type extension already exists: {typeExtension.Id}", nameof(typeExtension));
                if (DataContext.Types.Dictionary.GetOrDefault(typeExtension.ExtendedTypeId) != null)
                    throw new ArgumentException($"Type already exists (only external types can be extended): {typeExtension.ExtendedTypeId}", nameof(typeExtension));
                var typeMetadata = DtoToDCMapper.Map<TypeExtensionMetadata>(typeExtension);
                DataContext.AddTypeExtension(typeMetadata);
                scope.Complete();
            }
        }

        /// <summary>
        /// The same external-type rule applies on update, so an extension cannot be pointed at a
        /// type defined here.
        /// </summary>
        public void UpdateTypeExtension(TypeExtensionMetadataDto typeExtension)
        {
            using (var scope = BeginScope())
            {
                var typeMetadata = DataContext.TypeExtensions.Dictionary.GetOrDefault(typeExtension.Id);
                if (typeMetadata == null)
                    throw new ArgumentException($"Type extension not found: {typeExtension.Id}", nameof(typeExtension));
                if (DataContext.Types.Dictionary.GetOrDefault(typeExtension.ExtendedTypeId) != null)
                    throw new ArgumentException($"Type already exists (only external types can be extended): {typeExtension.ExtendedTypeId}", nameof(typeExtension));
                DtoToDCMapper.Map(typeExtension, typeMetadata);
                DataContext.UpdateTypeExtension(typeMetadata);
                scope.Complete();
            }
        }

        public void RemoveTypeExtension(Guid typeExtensionId)
        {
            using (var scope = BeginScope())
            {
                var typeMetadata = DataContext.TypeExtensions.Dictionary.GetOrDefault(typeExtensionId);
                if (typeMetadata == null)
                    throw new ArgumentException($"Type extension not found: {typeExtensionId}", nameof(typeExtensionId));
                DataContext.RemoveTypeExtension(typeMetadata);
                scope.Complete();
            }
        }
        /// <summary>
        /// Maps every entity into a new list each call.
        /// </summary>
        public IEnumerable<EntityDto> GetAllEntities()
        {
            return DataContext.Entities.Select(x => DCToDtoMapper.Map<EntityDto>(x)).ToList();
        }

        public IEnumerable<EntityDto> GetEntitiesOfType(Guid typeId)
        {
            return DataContext.Entities.Where(x => x.TypeId.Equals(typeId)).Select(x => DCToDtoMapper.Map<EntityDto>(x)).ToList();
        }

        public EntityDto GetEntity(Guid entityId)
        {
            return DCToDtoMapper.Map<EntityDto>(DataContext.Entities.Dictionary.GetOrDefault(entityId));
        }

        /// <summary>
        /// Only the entity Id is checked for duplicates; TypeId is not looked up here, and any
        /// check on it is left to the Entity validator at validation time.
        /// </summary>
        public void AddEntity(EntityDto entity)
        {
            using (var scope = BeginScope())
            {
                if (DataContext.Entities.Dictionary.GetOrDefault(entity.Id) != null)
                    throw new ArgumentException($"Enitity already exists: {entity.Id}", nameof(entity));
                var entityMetadata = DtoToDCMapper.Map<Entity>(entity);
                DataContext.AddEntity(entityMetadata);
                scope.Complete();
            }
        }

        public void UpdateEntity(EntityDto entity)
        {
            using (var scope = BeginScope())
            {
                var entityMetadata = DataContext.Entities.Dictionary.GetOrDefault(entity.Id);
                if (entityMetadata == null)
                    throw new ArgumentException($"Enitity not found: {entity.Id}", nameof(entity));
                DtoToDCMapper.Map(entity, entityMetadata);
                DataContext.UpdateEntity(entityMetadata);
                scope.Complete();
            }
        }

        public void RemoveEntity(Guid entityId)
        {
            using (var scope = BeginScope())
            {
                var entityMetadata = DataContext.Entities.Dictionary.GetOrDefault(entityId);
                if (entityMetadata == null)
                    throw new ArgumentException($"Enitity not found: {entityId}", nameof(entityId));
                DataContext.RemoveEntity(entityMetadata);
                scope.Complete();
            }
        }

        public IEnumerable<EntityExtensionDto> GetAllEntityExtensions()
        {
            return DataContext.EntityExtensions.Select(x => DCToDtoMapper.Map<EntityExtensionDto>(x)).ToList();
        }

        /// <summary>
        /// EntityExtension ids are composite; this filter uses only their EntityId part.
        /// </summary>
        public IEnumerable<EntityExtensionDto> GetEntityExtensionsForEntity(Guid entityId)
        {
            return DataContext.EntityExtensions.Where(x => x.Id.EntityId.Equals(entityId)).Select(x => DCToDtoMapper.Map<EntityExtensionDto>(x)).ToList();
        }

        public EntityExtensionDto GetEntityExtension(EntityExtensionId entityExtensionId)
        {
            return DCToDtoMapper.Map<EntityExtensionDto>(DataContext.EntityExtensions.Dictionary.GetOrDefault(entityExtensionId));
        }

        /// <summary>
        /// Only the composite Id is checked for duplicates here; whether the referenced entity
        /// exists is left to the EntityExtension validator.
        /// </summary>
        public void AddEntityExtension(EntityExtensionDto entityExtension)
        {
            using (var scope = BeginScope())
            {
                if (DataContext.EntityExtensions.Dictionary.GetOrDefault(entityExtension.Id) != null)
                    throw new ArgumentException($"Enitity extension already exists: {entityExtension.Id}", nameof(entityExtension));
                var entityExtensionMetadata = DtoToDCMapper.Map<EntityExtension>(entityExtension);
                DataContext.AddEntityExtension(entityExtensionMetadata);
                scope.Complete();
            }
        }

        public void UpdateEntityExtension(EntityExtensionDto entityExtension)
        {
            using (var scope = BeginScope())
            {
                var entityExtensionMetadata = DataContext.EntityExtensions.Dictionary.GetOrDefault(entityExtension.Id);
                if (entityExtensionMetadata == null)
                    throw new ArgumentException($"Enitity extension not found: {entityExtension.Id}", nameof(entityExtension));
                DtoToDCMapper.Map(entityExtension, entityExtensionMetadata);
                DataContext.UpdateEntityExtension(entityExtensionMetadata);
                scope.Complete();
            }
        }

        /// <summary>
        /// Lookup uses the full composite id, so both parts must match an existing extension.
        /// </summary>
        public void RemoveEntityExtension(EntityExtensionId entityExtensionId)
        {
            using (var scope = BeginScope())
            {
                var entityExtensionMetadata = DataContext.EntityExtensions.Dictionary.GetOrDefault(entityExtensionId);
                if (entityExtensionMetadata == null)
                    throw new ArgumentException($"Entity extension not found: {entityExtensionId}", nameof(entityExtensionId));
                DataContext.RemoveEntityExtension(entityExtensionMetadata);
                scope.Complete();
            }
        }
    }
}
