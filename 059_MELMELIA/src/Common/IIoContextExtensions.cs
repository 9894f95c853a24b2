/*
 * Builds a MelmeliaFile with the given name and type, taking its directory from the context's
 * Melmelia file path and passing along the context's base context.
 */
using MELMELIA.Configuration;
using MELMELIA.IO;

namespace MELMELIA.Common {
    public static class IIoContextExtensions {

        public static MelmeliaFile CreateFile(this IIoContext context, string filename, MelmeliaFileType type) {
            return new MelmeliaFile(filename, context.GetMelmeliaFileFilePath(), type, context.BaseContext);
        }

    }
}
