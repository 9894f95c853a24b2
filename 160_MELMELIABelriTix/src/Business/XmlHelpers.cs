/*
 * Reads an element's file attribute, with an empty default, and normalises it with the same fixup
 * used for merge list names.
 */
using System.Xml.Linq;
using MELMELIA.Common;

namespace MELMELIA.BelriTix.Business
{
  internal static class XmlHelpers
  {
    public static string GetMergedFilename(XElement element)
    {
      var relativeName = element.GetAttributeValue("file", "");
      return Help.BelriTixUri.FixupFilename(relativeName);
    }
  }
}
