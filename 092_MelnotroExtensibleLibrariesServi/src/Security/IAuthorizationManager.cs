/*
 * Reports whether a type, type extension, property, entity or entity extension, identified by its
 * id, is read-only.
 */
using System;

namespace Melnotro.ExtensibleLibraries.Service.Security
{
	internal interface IAuthorizationManager
	{
		bool IsTypeReadOnly(Guid typeId);

		bool IsTypeExtensionReadOnly(Guid typeExtensionId);

		bool IsPropertyReadOnly(PropertyId propertyId);

		bool IsEntityReadOnly(Guid entityId);

		bool IsEntityExtensionReadOnly(EntityExtensionId entityExtensionId);
	}
}
