using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melnotro.Infrastructure.Validation
{
    public enum ValidationSeverity
    {
        Error,
        Warning,
        Information,
    }

    /// <summary>
    /// One finding of a validation: the object and property it is about, a message and a severity.
    /// </summary>
    public class ValidationAnnotation
    {
        public ValidationAnnotation(object target, string propertyName, string errorMessage, ValidationSeverity severity = ValidationSeverity.Error)
        {
            Target = target;
            PropertyName = propertyName;
            Message = errorMessage;
            Severity = severity;
        }

        /// <summary>An error about the object as a whole.</summary>
        public ValidationAnnotation(object target, string errorMessage)
            : this(target, null, errorMessage)
        {
        }

        public object Target { get; }
        public string PropertyName { get; }
        public string Message { get; }
        /// <summary>The message, as the views name it.</summary>
        public string Content => Message;
        public ValidationSeverity Severity { get; }

        public override string ToString() => $"{Severity}: {PropertyName}: {Message}";
    }

    public static class ValidationAnnotationExtensions
    {
        /// <summary>Whether the list holds an annotation equal to the given one (same target, property, message and severity).</summary>
        public static bool ContainsKey(this IEnumerable<ValidationAnnotation> annotations, ValidationAnnotation annotation) =>
            annotations.Any(a => Equals(a.Target, annotation.Target) && a.PropertyName == annotation.PropertyName && a.Message == annotation.Message && a.Severity == annotation.Severity);

        /// <summary>The errors about a property, whatever object they are about.</summary>
        public static IEnumerable<ValidationAnnotation> GetErrorsForProperty(this IValidationResult result, string propertyName) =>
            result.Errors.Where(a => a.PropertyName == propertyName).ToList();
    }

    public interface IValidationResult
    {
        /// <summary>The object the validation ran against (such as the document).</summary>
        object ValidationContext { get; }
        IList<ValidationAnnotation> Annotations { get; }
        IEnumerable<ValidationAnnotation> Errors { get; }
        bool HasErrors { get; }
        IEnumerable<ValidationAnnotation> GetAnnotationsForTarget(object target);
        IEnumerable<ValidationAnnotation> GetErrorsForTarget(object target);
        IEnumerable<ValidationAnnotation> GetErrorsForProperty(object target, string propertyName);
    }

    /// <summary>
    /// The findings of one or more validations.
    /// </summary>
    public class ValidationResult : IValidationResult, ICloneable
    {
        public ValidationResult()
        {
        }

        public ValidationResult(object validationContext)
        {
            ValidationContext = validationContext;
        }

        public ValidationResult(object validationContext, IEnumerable<ValidationAnnotation> annotations)
            : this(validationContext)
        {
            if (annotations != null)
            {
                foreach (var annotation in annotations)
                    Annotations.Add(annotation);
            }
        }

        public object ValidationContext { get; protected set; }

        public IList<ValidationAnnotation> Annotations { get; } = new ObservableCollection<ValidationAnnotation>();

        public IEnumerable<ValidationAnnotation> Errors => Annotations.Where(a => a.Severity == ValidationSeverity.Error);

        public bool HasErrors => Errors.Any();

        public IEnumerable<ValidationAnnotation> GetAnnotationsForTarget(object target) =>
            Annotations.Where(a => Equals(a.Target, target)).ToList();

        public IEnumerable<ValidationAnnotation> GetErrorsForTarget(object target) =>
            Errors.Where(a => Equals(a.Target, target)).ToList();

        public IEnumerable<ValidationAnnotation> GetErrorsForProperty(object target, string propertyName) =>
            Errors.Where(a => Equals(a.Target, target) && a.PropertyName == propertyName).ToList();

        /// <summary>Adds the findings of another result.</summary>
        public void Merge(IValidationResult other)
        {
            if (other == null || ReferenceEquals(other, this))
                return;
            foreach (var annotation in other.Annotations.ToList())
                Annotations.Add(annotation);
        }

        /// <summary>Removes the findings about the object.</summary>
        public void ClearForTarget(object target)
        {
            foreach (var annotation in Annotations.Where(a => Equals(a.Target, target)).ToList())
                Annotations.Remove(annotation);
        }

        public void ClearAll() => Annotations.Clear();

        public virtual object Clone() => new ValidationResult(ValidationContext, Annotations);
    }

    /// <summary>
    /// A validation result that knows the typed context it was made in.
    /// </summary>
    public class ValidationResult<TContext> : ValidationResult
    {
        public ValidationResult(TContext validationContext)
            : base(validationContext)
        {
        }

        public ValidationResult(TContext validationContext, IEnumerable<ValidationAnnotation> annotations)
            : base(validationContext, annotations)
        {
        }

        public new TContext ValidationContext => (TContext)base.ValidationContext;

        public override object Clone() => new ValidationResult<TContext>(ValidationContext, Annotations);
    }

    /// <summary>
    /// Thrown when data fails validation, with the findings.
    /// </summary>
    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException(IValidationResult validationResult)
            : base(BuildMessage(validationResult))
        {
            ValidationResult = validationResult;
        }

        public IValidationResult ValidationResult { get; }

        private static string BuildMessage(IValidationResult result) =>
            result == null || !result.Errors.Any()
                ? "Validation failed."
                : "Validation failed: " + string.Join("; ", result.Errors.Select(e => e.Message));
    }
}
