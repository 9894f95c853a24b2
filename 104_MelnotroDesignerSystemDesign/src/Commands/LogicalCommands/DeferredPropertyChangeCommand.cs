/*
 * Base for commands that set one property to a value computed on first execution. Subclasses
 * supply an expression selecting the property and a GetNewValue method. The expression is turned
 * into an accessor through an injected provider. The first Execute records the current value and
 * the generated one, and later Execute and Rollback calls reuse them.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Messages.Changes;
using Melnotro.Infrastructure.ObjectPropertyAccession;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public abstract class DeferredPropertyChangeCommand<TObject, TProperty> : PropertyChangeCommandBase<TObject, TProperty>
    {
        /// <summary>
        /// Filled by composition, so the command must be composed before PropertyName, Execute or
        /// Rollback is used.
        /// </summary>
        [Import]
        private IPropertyAccessorProvider propertyAccessorProvider;

        private PropertyAccessor<TObject, TProperty> propertyAccessor;
        private PropertyChangeValueInfo<TProperty> changeInfo;

        public DeferredPropertyChangeCommand(TObject obj)
            : base(obj)
        {
        }

        protected abstract Expression<Func<TObject, TProperty>> Projection { get; }

        private PropertyAccessor<TObject, TProperty> PropertyAccessor
        {
            get
            {
                // The accessor is built once from Projection on first use and then reused.
                if (propertyAccessor == null)
                {
                    propertyAccessor = propertyAccessorProvider.GetAccessor(Projection);
                }

                return propertyAccessor;
            }
        }

        public override string PropertyName
        {
            get { return PropertyAccessor.PropertyName; }
        }

        protected override PropertyChangeValueInfo<TProperty> ChangeInfo
        {
            get { return changeInfo; }
        }

        protected abstract TProperty GetNewValue();

        public override void Execute()
        {
            // Only the first Execute reads the old value and calls GetNewValue. A redo after
            // Rollback writes the same value again instead of generating a new one.
            if (changeInfo == null)
            {
                changeInfo = new PropertyChangeValueInfo<TProperty>(PropertyAccessor.GetValue(Object), GetNewValue());
            }

            PropertyAccessor.SetValue(Object, NewValue);
        }

        public override void Rollback()
        {
            PropertyAccessor.SetValue(Object, OldValue);
        }
    }
}
