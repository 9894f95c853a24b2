/*
 * Turns errors recorded on a component's catalog update result into issues, one per distinct
 * error, where distinctness is decided by ExceptionComparer.TypeAndMessage. The errors are chosen
 * by a function given at construction, or by one built from a type parameter or from a list of
 * types matched with IsInstanceOfType, so derived exception types also match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBom;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    public class ExceptionErrorCheck : BomCheck, IComponentCheck
    {
        public static ExceptionErrorCheck ForUpdateErrors<TError>(string id, BomChecks.Group group, string displayName, IssueLevel defaultLevel)
            where TError: Exception
        {
            return new ExceptionErrorCheck(id, group, 
                component => component.CatalogItem.UpdateResult.Errors.Where(e => e is TError).Distinct(ExceptionComparer.TypeAndMessage),
                displayName,
                defaultLevel);
        }

        public ExceptionErrorCheck(string id, BomChecks.Group group, string displayName, IssueLevel defaultLevel, params Type[] targetExceptions)
            : this(id, group, 
                component => component.CatalogItem.UpdateResult.Errors.Where(e => targetExceptions.Any(te => te.IsInstanceOfType(e))).Distinct(ExceptionComparer.TypeAndMessage),
                displayName, defaultLevel) { }

        public ExceptionErrorCheck(string id, BomChecks.Group group, Func<IBomComponent, IEnumerable<Exception>> getErrorsFunc, string displayName,
                                   IssueLevel defaultLevel)
            : base(id, group, displayName, defaultLevel)
        {
            this.getErrorsFunc = getErrorsFunc;
        }

        public IEnumerable<ComponentIssue> GetIssues(IBomComponent component, IBomValidationSettings settingsSource)
        {
            var settings = GetSettings(settingsSource);
            if (settings.IgnoreCheck())
                yield break;

            // Errors are read only when the sequence is enumerated and the settings have not
            // skipped the check.
            var errors = getErrorsFunc(component);

            foreach (var error in errors)
            {
                // The issue text is SpecialMessage when set, otherwise the error's own message
                // with trailing periods removed; the level comes from the settings or falls back
                // to Error, not to the default level.
                yield return new ComponentIssue(this, component, settings.Level ?? IssueLevel.Error,
                    SpecialMessage ?? error.Message.TrimEnd('.')
                    );
            }
        }

        public string SpecialMessage { get; set; }

        private readonly Func<IBomComponent, IEnumerable<Exception>> getErrorsFunc;
    }
}
