/*
 * Serialized copy of an ExternalDataSource that carries the source type, source project, project
 * and revision identifiers and names, and board file name as flat properties. FromObject and
 * ToObject each create a new instance and fill it field by field. SetDataToObject is also
 * internal, so callers can fill an existing source.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
  [LogicalItemTypeSerialization("ExternalDataSource")]
  internal class ExternalDataSourceData
  {
    internal static ExternalDataSourceData FromObject(ExternalDataSource obj)
    {
      var data = new ExternalDataSourceData();

      data.GetDataFromObject(obj);

      return data;
    }

    internal ExternalDataSource ToObject()
    {
        var obj = new ExternalDataSource();

        SetDataToObject(obj);

        return obj;
    }

    private void GetDataFromObject(ExternalDataSource obj)
    {
      // The source type is the only converted field; SourceTypeDataConverter throws
      // NotImplementedException for values other than Local and Managed, in either direction.
      SourceType = SourceTypeDataConverter.FromObject(obj.SourceType);
      SourceProject = obj.SourceProject;
      ProjectGuid = obj.ProjectGuid;
      ProjectName = obj.ProjectName;
      RevisionGuid = obj.RevisionGuid;
      RevisionName = obj.RevisionName;
      BoardFileName = obj.BoardFileName;
    }

    internal void SetDataToObject(ExternalDataSource obj)
    {
      obj.SourceType = SourceTypeDataConverter.ToObject(SourceType);
      obj.SourceProject = SourceProject;
      // The GUIDs are held as strings and copied without parsing.
      obj.ProjectGuid = ProjectGuid;
      obj.ProjectName = ProjectName;
      obj.RevisionGuid = RevisionGuid;
      obj.RevisionName = RevisionName;
      obj.BoardFileName = BoardFileName;
    }

    public SourceTypeData SourceType { get; set; }

    public string SourceProject { get; set; }

    public string ProjectGuid { get; set; }

    public string ProjectName { get; set; }

    public string RevisionGuid { get; set; }

    public string RevisionName { get; set; }

    public string BoardFileName { get; set; }
  }
}
