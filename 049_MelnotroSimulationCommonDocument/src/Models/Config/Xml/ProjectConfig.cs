/*
 * Defines the XML project config and reads and writes it with XmlSerializer. Load and Save turn
 * every exception into a null or false result, so callers learn only that the operation failed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml
{
  [Serializable]
  public class ProjectConfig
  {
    /// <summary>
    /// These defaults keep a new config free of nulls.
    /// </summary>
    public string Config { get; set; } = string.Empty;

    public List<DocumentConfig> Documents { get; set; } = new List<DocumentConfig>();

    public List<ResultConfig> Results { get; set; } = new List<ResultConfig>();
  }

  public static class XmlConfigLoader
  {
    /// <summary>
    /// Load config
    /// </summary>
    public static ProjectConfig Load(string filename) {
      try {
        using (var reader = new FileStream(filename, FileMode.Open, FileAccess.Read))
        using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })) {
          var serializer = new XmlSerializer(typeof(ProjectConfig));
          return (ProjectConfig)serializer.Deserialize(xmlReader);
        }
      }
      catch (Exception) {
        return null;
      }
    }

    /// <summary>
    /// Save config
    /// </summary>
    public static bool Save(string filename, ProjectConfig config) {
      try {
        // FileMode.Create creates the file, or truncates an existing one, before serialization
        // starts.
        using (var reader = new FileStream(filename, FileMode.Create)) {
          var serializer = new XmlSerializer(typeof(ProjectConfig));
          serializer.Serialize(reader, config);
          return true;
        }
      }
      catch (Exception) {
        return false;
      }

    }
  }
}
