/*
 * Presents a LogicalConnection through ISdConnection. Designator and connection type pass through,
 * and the source project is read only when the connection is an external data consumer. Physical
 * connections are exposed as a count-then-index pair that shares a cached array.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.ExternalData;
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
  internal class ConnectionAdapter : ParametrizedObjectAdapter<LogicalConnection>, ISdConnection
  {
    private PhysicalConnection[] physicalConnections;

    #region constructors

    internal ConnectionAdapter(LogicalConnection adaptedObject)
      : base(adaptedObject)
    {
    }

    #endregion

    #region ISdConnection

    public string GetDesignator()
    {
      return AdaptedObject.Designator;
    }

    public RT_SystemDesign.ECO.TSdConnectionType GetConnectionType()
    {
      return AdaptedObject.ConnectionType;
    }

    public string GetSource()
    {
      // The as-cast and ?. give null when the connection is not an IExternalDataConsumer.
      return (AdaptedObject as IExternalDataConsumer)?.Source.SourceProject;
    }

    public int GetPhysicalConnectionCount()
    {
      // Refreshes the snapshot on every call. GetPhysicalConnection indexes this array, so the
      // count must be requested first.
      physicalConnections = ConnectionHelper.GetPhysicalConnections(AdaptedObject).ToArray();
      return physicalConnections.Length;
    }

    public ISdPhysicalConnection GetPhysicalConnection(int argIndex)
    {
      return AdapterFactory.GetAdapter<ISdPhysicalConnection>(physicalConnections[argIndex]);
    }

    #endregion
  }
}
