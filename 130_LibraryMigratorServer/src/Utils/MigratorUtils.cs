/*
 * Helpers for reporting validation results. GetViolations flattens the violations on the migrator,
 * on each library to process and on each component of those libraries into one list of panel
 * messages. BuildValidationSummaryText turns such a list into a short multi-line summary with a
 * count per severity.
 */
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Violations;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LibraryMigrator.Server.Utils
{
    public static class MigratorUtils
    {
        #region Public methods

        public static List<Services.Interfaces.ViolationMessageDto> GetViolations(this Engine.Interfaces.ILibraryMigratorService migrator)
        {
            // Migrator-level violations get the fixed entity name "Library Migrator".
            var migratorViolations = migrator.ViolationList.Select(v => new Services.Interfaces.ViolationMessageDto
            {
                Level = v.Level,
                Text = v.ToolTip,
                EntityName = "Library Migrator"
            });

            // The library list is requested here and requested again for the component violations.
            var libraryViolations = migrator.GetLibraryListToProcess().SelectMany(lib => lib.ViolationList.Select(v => new Services.Interfaces.ViolationMessageDto
            {
                Level = v.Level,
                Text = v.ToolTip,
                EntityName = lib.ReadableName
            }));

            var componentViolations = migrator.GetLibraryListToProcess().SelectMany<Engine.Interfaces.ILibrary, Services.Interfaces.ViolationMessageDto>(lib => lib.ComponentList.SelectMany(comp => comp.ViolationList.Select(v => new Services.Interfaces.ViolationMessageDto
            {
                Level = v.Level,
                Text = v.ToolTip,
                EntityName = comp.Name
            })));

            // The order is migrator, then library, then component violations. ToList runs all
            // three queries now, so later changes to the migrator are not reflected in the result.
            var violations = migratorViolations.Concat(libraryViolations).Concat(componentViolations).ToList();
            return violations;
        }

        public static string BuildValidationSummaryText(List<Services.Interfaces.ViolationMessageDto> violations)
        {
            var s = new StringBuilder();
            s.AppendLine("Validation detected a failure");

            // Only fatal, error and warning levels are counted, and a level with a count of zero
            // gets no line. Example: 2 errors and 1 warning give the header, " - Errors: 2", " -
            // Warnings: 1" and the closing line. A null list makes Count throw
            // ArgumentNullException.
            int fatals = violations.Count(v => v.Level == Contracts.Violations.ViolationLevel.Fatal);
            if (fatals > 0)
            {
                s.AppendLine($" - Fatal Errors: {fatals}");
            }

            int errs = violations.Count(v => v.Level == Contracts.Violations.ViolationLevel.Error);
            if (errs > 0)
            {
                s.AppendLine($" - Errors: {errs}");
            }

            int warns = violations.Count(v => v.Level == Contracts.Violations.ViolationLevel.Warning);
            if (warns > 0)
            {
                s.AppendLine($" - Warnings: {warns}");
            }

            s.AppendLine("(see detais in message panel).");

            string text = s.ToString();
            return text;
        }

        #endregion
    }
}
