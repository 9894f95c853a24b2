/*
 * Type-test and cast helpers that let any object be checked for, or viewed as, an exporter or
 * importer of a class type T.
 */
namespace Melnotro.BOM
{
    public static class ExportImportHelper
    {
        public static bool IsExportable<T>(this object obj) where T : class
        {
            return obj is IExportable<T>;
        }

        public static IExportable<T> AsExportable<T>(this object obj) where T : class
        {
            // The As methods use direct casts, so an object of another type throws
            // InvalidCastException rather than giving null.
            return (IExportable<T>)obj;
        }

        public static bool IsImportable<T>(this object obj) where T : class
        {
            return obj is IImportable<T>;
        }

        public static IImportable<T> AsImportable<T>(this object obj) where T : class
        {
            return (IImportable<T>)obj;
        }

        public static bool IsExportableImportable<T>(this object obj) where T : class
        {
            return obj is IExportableImportable<T>;
        }

        /// <summary>
        /// Casts to the combined interface but returns it typed as IExportable&lt;T&gt;, so callers
        /// see only ExportTo.
        /// </summary>
        public static IExportable<T> AsExportableImportable<T>(this object obj) where T : class
        {
            return (IExportableImportable<T>)obj;
        }
    }
}
