using System.Linq;
using System.Transactions;

namespace Melnotro.ExtensibleLibraries.Service
{
	public static class LibraryHelper
	{
        #region Public methods

	    /// <summary>
	    /// Replaces everything in the destination with the full content of the source. Both clients
	    /// are activated before the transaction scope opens, so activation is not part of the
	    /// transaction.
	    /// </summary>
	    public static void CopyLibrary(this IServiceClientFactory factory, ISourceDefinition source, ISourceDefinition destination)
	    {
            var sourceClient = factory.CreateClient(source);
            var destinationClient = factory.CreateClient(destination);
            sourceClient.Activate();
            destinationClient.Activate();

            using (var scope = new TransactionScope())
            {
                var sourceService = sourceClient.Service;
                var destinationService = destinationClient.Service;
                // The destination is cleared first, so the adds below never meet existing ids; if
                // the scope does not complete, the clear is part of the same transaction as the
                // adds.
                destinationService.ClearAll();

                // Types go first, then type extensions, entities and entity extensions, so each
                // item is added after the types it refers to.
                foreach (var type in sourceService.GetInheritedTypes(new System.Guid()))
                    destinationService.AddType(type);

                foreach (var typeExtension in sourceService.GetAllTypeExtensions())
                    destinationService.AddTypeExtension(typeExtension);

                foreach (var entity in sourceService.GetAllEntities())
                    destinationService.AddEntity(entity);

                foreach (var entityExtension in sourceService.GetAllEntityExtensions())
                    destinationService.AddEntityExtension(entityExtension);

                // Without Complete the scope rolls back on dispose, undoing the clear and every
                // add.
                scope.Complete();
            }
	    }

	    /// <summary>
	    /// Replaces only what the library named by sourceLibrary contributed to the destination,
	    /// matched by each item's Source string. Items from other libraries and all type extensions
	    /// stay as they are.
	    /// </summary>
	    public static void CopyLibrary(IExtensibleLibraryDataSource source, IExtensibleLibraryDataSource destination, string sourceLibrary)
        {
            using (var scope = new TransactionScope())
            {
                // Remove all entities from the current file that originate from the source.
                foreach (var entity in destination.GetAllEntities().Where(t => t.Source == sourceLibrary).ToList())
                    destination.RemoveEntity(entity.Id);

                // Remove all properties that were added to existing types by the source
                // from the current file. In addition, if the source added a new type,
                // remove the type.
                foreach (var type in destination.GetDerivedTypes(System.Guid.Empty).ToList())
                {
                    // Properties are removed before their owning type, and ToList takes a snapshot
                    // so removal does not change the sequence being enumerated.
                    foreach (var property in type.Properties.Where(t => t.Source == sourceLibrary).ToList())
                        destination.RemoveTypeProperty(property.Id);

                    // A type whose own Source matches is removed, even if it still holds
                    // properties from other libraries.
                    if (type.Source == sourceLibrary)
                        destination.RemoveType(type.Id);
                }

                // Copy all types and properties from the source to the current file.
                foreach (var type in source.GetDerivedTypes(System.Guid.Empty))
                {
                    // Types from other libraries are not added again, but the matching properties
                    // they carry are, so the destination must already hold those types.
                    if (type.Source == sourceLibrary)
                        destination.AddType(type, type.Source);

                    // The Source string is passed on, so a later call with the same name can find
                    // and replace these items again.
                    foreach (var property in type.Properties.Where(property => property.Source == sourceLibrary))
	                    destination.AddTypeProperty(type.Id, property, property.Source);
                }

                // Copy all entities from source to the current file.
                foreach (var entity in source.GetAllEntities().Where(t => t.Source == sourceLibrary))
                    destination.AddEntity(entity, entity.Source);

                // Note that type extensions are intentionally not copied and hence left untouched.

                scope.Complete();
            }
        }

        #endregion
	}
}
