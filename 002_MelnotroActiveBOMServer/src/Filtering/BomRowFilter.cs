/*
 * Filters BOM schema components with a DevExpress criteria expression by exposing each parameter
 * definition as a read-only string property named after the parameter. GetComponentsFiltered
 * builds a descriptor collection from the schema's parameter definitions and gives it, with the
 * criteria, to an ExpressionEvaluator. Components the evaluator fits are returned lazily. The
 * descriptors are fixed when the method is called, but the components are read only when the
 * result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Melnotro.BOM.Schema;

using DevExpress.Data.Filtering;

namespace Melnotro.ActiveBOM.Server.Filtering
{
    public static class BomRowFilter
    {
        public static IEnumerable<IBomComponent> GetComponentsFiltered(this IBomSchema schema, CriteriaOperator filterCriteria)
        {
            // Passing true makes the collection read-only; the criteria refer to parameters by
            // name.
            var properties = new PropertyDescriptorCollection(schema.ParameterDefinitions.Select(p => new ParameterAsPropertyDescriptor(p)).Cast<PropertyDescriptor>().ToArray(), true);
            var evaluator = new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(properties, filterCriteria);
            // Deferred: Fit runs per component only as the caller enumerates.
            return schema.Components.Where(component => evaluator.Fit(component));
        }

        private class ParameterAsPropertyDescriptor : PropertyDescriptor
        {
            private readonly IBomParameterDefinition parameter;

            public ParameterAsPropertyDescriptor(IBomParameterDefinition parameter) : base(parameter.Name, new Attribute[0])
            {
                this.parameter = parameter;
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override Type ComponentType => typeof(IBomComponent);

            public override object GetValue(object component)
            {
                // A missing parameter gives null instead of throwing, so the criteria see it as a
                // null value.
                return ((IBomComponent) component).Parameters.TryGet(parameter.Name, out string value)
                    ? (object)value
                    : null;
            }

            public override bool IsReadOnly => true;

            /// <summary>
            /// Every parameter is typed as string, whatever its content.
            /// </summary>
            public override Type PropertyType { get; } = typeof (string);

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                throw new NotSupportedException();
            }

            public override bool ShouldSerializeValue(object component)
            {
                return true;
            }

            private bool Equals(ParameterAsPropertyDescriptor other)
            {
                // Equal only when the base descriptor state (such as the name) and the wrapped
                // parameter are both equal.
                return base.Equals(other) && Equals(parameter, other.parameter);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (obj.GetType() != this.GetType()) return false;
                return Equals((ParameterAsPropertyDescriptor) obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines the base hash with the parameter's hash to match Equals; unchecked
                    // lets the multiplication wrap instead of throwing in a checked context.
                    return (base.GetHashCode() * 397) ^ (parameter != null ? parameter.GetHashCode() : 0);
                }
            }
        }
    }
}
