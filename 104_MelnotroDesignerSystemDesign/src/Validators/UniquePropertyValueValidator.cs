/*
 * A property validator that rejects empty values and duplicate values. Each of the three checks
 * can be supplied as a delegate or replaced in a subclass. CanSetValue runs the empty check before
 * the duplicate check, and reports a failure either by throwing ValidationException or by
 * returning false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Validators
{
    internal class UniquePropertyValueValidator<TObject, TProperty> : BasePropertyValidator<TObject, TProperty>
    {
        internal UniquePropertyValueValidator(PropertyAccessor<TObject, TProperty> accessor)
            : base(accessor)
        {
        }

        #region IsValueEmpty

        /// <summary>
        /// When this stays null, IsValueEmpty is always false, so no value counts as empty.
        /// </summary>
        internal Func<TProperty, bool> IsValueEmptyMethod { get; set; }

        protected virtual bool IsValueEmpty(TProperty value)
        {
            return IsValueEmptyMethod != null && IsValueEmptyMethod.Invoke(value);
        }

        #endregion

        #region IsSameValues

        internal Func<TProperty, TProperty, bool> IsSameValuesMethod { get; set; }

        protected virtual bool IsSameValues(TProperty value1, TProperty value2)
        {
            // Without a comparer no two values count as equal, so the duplicate search in
            // subclasses never matches.
            return IsSameValuesMethod != null && IsSameValuesMethod.Invoke(value1, value2);
        }

        #endregion

        #region FindDuplicates

        internal Func<TObject, TProperty, bool> FindDuplicatesMethod { get; set; }

        protected virtual bool FindDuplicates(TObject obj, TProperty value)
        {
            // Without this delegate the base check finds no duplicates. Subclasses add their own
            // search on top of it.
            return FindDuplicatesMethod != null && FindDuplicatesMethod.Invoke(obj, value);
        }

        #endregion

        public override bool CanSetValue(TObject obj, TProperty value, bool throwException)
        {
            // Emptiness is checked first, so an empty value is reported as empty and never as a
            // duplicate.
            if (IsValueEmpty(value))
            {
                if (throwException)
                {
                    // PropertyName comes from BasePropertyValidator, for example "Designator must
                    // not be empty".
                    throw new ValidationException(PropertyName + " must not be empty");
                }

                return false;
            }

            if (FindDuplicates(obj, value))
            {
                if (throwException)
                {
                    throw new ValidationException(PropertyName + " must be unique");
                }

                return false;
            }

            return true;
        }
    }
}
