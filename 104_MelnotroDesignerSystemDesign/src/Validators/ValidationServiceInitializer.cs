/*
 * Registers the designer's property validators with a ValidationService. Run keeps the service and
 * the accessor provider in fields, then registers the checks. Designator uniqueness covers
 * modules, functional blocks, logical connections and physical connections. Both the defined and
 * the calculated designator are checked for module and connection entries. Parameter names are
 * checked as well. Each validator gets a property accessor from the provider, built from a lambda
 * that selects the property.
 */
using System;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.Validators.Logical;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Validators
{
    public class ValidationServiceInitializer : ValidationServiceInitializerBase
    {
        #region Members

        /// <summary>
        /// Set at the start of Run, then read by AddUniquePropertyValueLogicalValidator.
        /// </summary>
        private ValidationService validationService;
        private IPropertyAccessorProvider propertyAccessorProvider;

        #endregion

        #region Methods

        private void AddUniquePropertyValueLogicalValidator<TObject, TProperty>(
            Expression<Func<TObject, TProperty>> projection,
            Func<TProperty, bool> isValueEmptyMethod,
            Func<TProperty, TProperty, bool> isSameValuesMethod)
            where TObject : BaseLogicalObject
        {
            // The logical validator does not override the empty and equality checks, so it needs
            // these delegates. Without them, empty and duplicate values would never be rejected.
            var validator = new UniquePropertyValueLogicalValidator<TObject, TProperty>(propertyAccessorProvider.GetAccessor(projection))
                                {
                                    IsValueEmptyMethod = isValueEmptyMethod,
                                    IsSameValuesMethod = isSameValuesMethod
                                };
            validationService.AddValidator(validator);
        }

        public override void Run(ValidationService validationService, IPropertyAccessorProvider propertyAccessorProvider)
        {
            this.validationService = validationService;
            // Both fields must be set before any Add call below, because the helper reads them.
            this.propertyAccessorProvider = propertyAccessorProvider;
            // Module - Designator
            this.AddUniquePropertyValueLogicalValidator<Module, string>(
                m => m.Designator,
                DefaultIsEmptyStringMethod,
                DefaultIsSameStringsMethod);
            // Block (FunctionalBlock) - Designator
            this.AddUniquePropertyValueLogicalValidator<FunctionalBlock, string>(
                b => b.Designator,
                DefaultIsEmptyStringMethod,
                DefaultIsSameStringsMethod);
            // Connection - Designator
            this.AddUniquePropertyValueLogicalValidator<LogicalConnection, string>(
                c => c.Designator,
                DefaultIsEmptyStringMethod,
                DefaultIsSameStringsMethod);
            // PhysicalConnection - Designator
            this.AddUniquePropertyValueLogicalValidator<PhysicalConnection, string>(
                c => c.Designator,
                DefaultIsEmptyStringMethod,
                DefaultIsSameStringsMethod);

            // Module Entry - Defined Designator
            var definedDesignatorAccessor = propertyAccessorProvider.GetAccessor((ModuleEntry e) => e.DefinedDesignator);
            // The entry and parameter validators override the empty and equality checks
            // themselves, so they are built directly without delegates.
            validationService.AddValidator(new EntryDesignatorValidator<ModuleEntry>(definedDesignatorAccessor));
            // Module Entry - Calculated Designator
            var calculatedDesignatorAccessor = propertyAccessorProvider.GetAccessor((ModuleEntry e) => e.CalculatedDesignator);
            // This validator checks the calculated designator against the same defined/calculated
            // sibling rule as the defined designator.
            validationService.AddValidator(new EntryDesignatorValidator<ModuleEntry>(calculatedDesignatorAccessor));
            // Connection Entry - Defined Designator
            var definedConnectionDesignatorAccessor = propertyAccessorProvider.GetAccessor((ConnectionEntry e) => e.DefinedDesignator);
            validationService.AddValidator(new EntryDesignatorValidator<ConnectionEntry>(definedConnectionDesignatorAccessor));
            // Connection Entry - Calculated Designator
            var calculatedConnectionDesignatorAccessor = propertyAccessorProvider.GetAccessor((ConnectionEntry e) => e.CalculatedDesignator);
            validationService.AddValidator(new EntryDesignatorValidator<ConnectionEntry>(calculatedConnectionDesignatorAccessor));
            
            // Parameter - Name
            var parameterNameAccessor = propertyAccessorProvider.GetAccessor((Parameter p) => p.Name);
            // Parameter names get the uniqueness check plus the character restriction in
            // ParameterNameValidator.
            validationService.AddValidator(new ParameterNameValidator<Parameter>(parameterNameAccessor));
        }

        #endregion
    }
}
