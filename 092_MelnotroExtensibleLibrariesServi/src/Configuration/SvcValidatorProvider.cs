/*
 * Registers the validator implementation for each validator interface in the container given to
 * the base class. DataContext is validated on its own, and each of the other model types is
 * validated against a DataContext.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Validation;
using Melnotro.ExtensibleLibraries.Service.Validation;

namespace Melnotro.ExtensibleLibraries.Service.Configuration
{
	internal class SvcValidatorProvider : ValidatorProvider
	{
		public SvcValidatorProvider(IDIContainer dicontaner) : base(dicontaner)
		{
			Configure(config =>
			{
				config.RegisterType<IValidator<DataContext>, DataContextValidator>();
				config.RegisterType<IValidator<TypeMetadata, DataContext>, TypeMetadataValidator>();
				config.RegisterType<IValidator<TypeExtensionMetadata, DataContext>, TypeExtensionMetadataValidator>();
				config.RegisterType<IValidator<Entity, DataContext>, EntityValidator>();
				config.RegisterType<IValidator<EntityExtension, DataContext>, EntityExtensionValidator>();
				config.RegisterType<IValidator<PropertyMetadata, DataContext>, PropertyMetadataValidator>();
			});
		}
	}
}
