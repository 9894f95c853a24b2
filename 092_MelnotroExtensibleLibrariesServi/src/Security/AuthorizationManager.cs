/*
 * Answers every read-only query for types, type extensions, properties, entities and entity
 * extensions with one flag fixed at construction. The id passed to each method is ignored, so the
 * whole library is either editable or read-only as a unit.
 */
using Melnotro.ExtensibleLibraries;
using System;

namespace Melnotro.ExtensibleLibraries.Service.Security
{
    internal class AuthorizationManager : IAuthorizationManager
    {
        public AuthorizationManager(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Set once by the constructor and never changed afterwards.
        /// </summary>
        public bool IsReadOnly {  get; }

        public bool IsTypeReadOnly(Guid typeId)
        {
            return IsReadOnly;
        }

        public bool IsTypeExtensionReadOnly(Guid typeExtensionId)
        {
            return IsReadOnly;
        }

        public bool IsPropertyReadOnly(PropertyId propertyId)
        {
            return IsReadOnly;
        }

        public bool IsEntityReadOnly(Guid entityId)
        {
            return IsReadOnly;
        }

        public bool IsEntityExtensionReadOnly(EntityExtensionId entityExtensionId)
        {
            return IsReadOnly;
        }
    }
}
