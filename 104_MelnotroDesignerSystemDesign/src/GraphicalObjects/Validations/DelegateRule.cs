/*
 * Adapts a predicate into a Rule: Apply returns whatever the function returns, and true means the
 * object passes, because RuleCollection reports errors only when Apply returns false.
 */
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Validations
{
    public sealed class DelegateRule<T> : Rule<T>
    {
        private readonly Func<T, bool> rule;

        #region ctor
        public DelegateRule(string propertyName, object error, Func<T, bool> rule) : base(propertyName, error)
        {
            Contract.Requires<ArgumentNullException>(rule != null);

            this.rule = rule;
        }
        #endregion

        #region Rule<T> impl
        public override bool Apply(T obj)
        {
            return rule(obj);
        }
        #endregion
    }
}
