using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELMELIA.Controls.Selectors
{
   /// <summary>
   /// Class to store category info from xml file
   /// </summary>
   [Serializable]
   [XmlRoot ("ComponentCategory")]
   public class SerializableCategory
   {
      /// <summary>
      /// Name of the Category to be displayed in the Selector dialog
      /// </summary>
      [XmlElement ("DisplayName")] public string DisplayName { get; set; }

      /// <summary>
      /// Category will match reference designators and descriptions beginning with: SimplePattern.
      /// </summary>
      [XmlElement ("Pattern")] public string SimplePattern { get; set; }

      /// <summary>
      /// Category match reference designators and descriptions matching this regular expression
      /// </summary>
      [XmlElement ("RegExp")] public string RegExp { get; set; }

      /// <summary>
      /// Desired pattern description field
      /// </summary>
      [XmlElement ("PatternBomDesc")] public string SimplePatternBomDesc { get; set; }

      /// <summary>
      /// Regular expression for the desired description field
      /// </summary>
      [XmlElement ("RegExpBomDesc")] public string RegExpBomDesc { get; set; }

      /// <summary>
      /// Desired pattern for the desired value field
      /// </summary>
      [XmlElement ("PatternBomValue")] public string SimplePatternBomValue { get; set; }

      /// <summary>
      /// Desired regular expression for the value field
      /// </summary>
      [XmlElement ("RegExpBomValue")] public string RegExpBomValue { get; set; }

      /// <summary>
      /// Holds the BomFieldRegex entries; starts as an empty list so a file without any of these
      /// elements still gives a usable list.
      /// </summary>
      [XmlElement("BomFieldRegex")]
      public List<BomFieldRegex> BomRegexFilters { get; set; } = new List<BomFieldRegex>();
   }
}
