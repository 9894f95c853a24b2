/*
 * Validation rules pair a property name and an error object with a check, and the collection runs
 * them. Apply on the collection returns the errors of the failing rules for one property, or for
 * all rules when no name is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Validations
{
	public abstract class Rule<T>
	{
		protected Rule(string propertyName, object error)
		{
			Contract.Requires<ArgumentNullException>(propertyName != null);
			Contract.Requires<ArgumentNullException>(error != null);

		    PropertyName = propertyName;
		    Error = error;
		}

		public abstract bool Apply(T obj);

		public string PropertyName { get; }

        public object Error { get; }
	}

    public class RuleCollection<T> : System.Collections.ObjectModel.Collection<Rule<T>>
    {
        public void Add(string propertyName, object error, Func<T, bool> rule)
        {
            Add(new DelegateRule<T>(propertyName, error, rule));
        }

        public IEnumerable<object> Apply(T obj, string propertyName)
        {
            // A null or empty name runs every rule; otherwise names must match exactly (ordinal,
            // case-sensitive). ToList runs the rules at once rather than on enumeration.
            return this.Where(rule => string.IsNullOrEmpty(propertyName) || rule.PropertyName.Equals(propertyName)).
                Where(rule => !rule.Apply(obj)).
                Select(rule => rule.Error).ToList();
        }
    }
}
