/*
 * Serialized form of a Component that stores designator, comment and its pins inline as PinData on
 * top of the parameterized fields. FromObject and ToObject each create a fresh object and fill it
 * through the Get/Set pair.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
  [LogicalItemTypeSerialization( "Component" )]
  internal class ComponentData : ParametrizedObjectData
  {
    internal static ComponentData FromObject( Component obj )
    {
      var data = new ComponentData();

      data.GetDataFromObject(obj);

      return data;
    }

    protected void GetDataFromObject( Component obj )
    {
      base.GetDataFromObject(obj);
      Designator = obj.Designator;
      Comment = obj.Comment;
      Pins =
        obj.Pins.Select( PinData.FromObject ).ToArray();
    }

    internal Component ToObject()
    {
      // The component is created with the serialized Id before the other fields are copied in.
      var obj = new Component
        (
        Id
        );

      SetDataToObject( obj );

      return obj;
    }

    protected void SetDataToObject( Component obj )
    {
      base.SetDataToObject( obj );
      obj.Designator = Designator;
      obj.Comment = Comment;
      // A null Pins array leaves the component without pins instead of failing.
      if ( Pins != null )
      {
        obj.AddRange( Pins.Select( p =>
                                   p.ToObject() ) );
      }
    }
    
    public string Designator { get; set; }

    public string Comment { get; set; }

    public PinData[] Pins { get; set; }
  }
}
