// Stand-in: the sheet model migrations after import are not in the code base; no migration step is known, so Fix changes nothing.
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.DataModel
{
    /// <summary>
    /// Brings a sheet read from a file up to the current model after its import. The migration
    /// steps themselves are unknown here; a loaded sheet is left as read.
    /// </summary>
    internal static class SchSheetModelMigration
    {
        public static void Fix(SchDataSheet sheet)
        {
        }
    }
}
