using System.IO;
using System.Reflection;

namespace MELMELIA.IO {
   public static class IOExceptionExtensions {

      /// <summary>
      /// Get the filename associated with an I/O exception, or null if not available.
      /// </summary>
      /// <param name="ioe">I/O exception to get the filename for</param>
      /// <returns>The name as expressed in the exception, or null if not set.</returns>
      public static string GetAssociatedPath(this IOException ioe) {
         // Reads a non-public IOException field by reflection. The result is null whenever the
         // field does not hold a string.
         return typeof(IOException).GetField("_maybeFullPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ioe) as string;
      }
   }
}
