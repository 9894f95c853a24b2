/*
 * Defines a wire as a polygon with an extra underline color. Its location is its first vertex, or
 * a default location when it has none. Defaults reset the underline color to 0, the line width to
 * small and the color to the wire preference.
 */
using Rt_Schematic;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Objects
{
  public class SchDataWire : SchDataPolygon, ISchDataWire
  {
    private uint underlineColor;

    public SchDataWire(ISch_BasicContainer owner, TObjectId objectId)
      : base(owner, objectId)
    {
    }

    public uint GetUnderlineColor()
    {
      return underlineColor;
    }

    public void SetUnderlineColor(uint argValue)
    {
      underlineColor = argValue;
    }

    public override rt_basic.TLocation GetLocation()
    {
      ISchDataVertices vert = GetVertices();
      if (vert.Count() <= 0)
        return new rt_basic.TLocation();
      return vert.GetLocation(1);
    }

    public override void CopyFieldsTo(ISchDataObject argDataObject)
    {
      base.CopyFieldsTo(argDataObject);

      // Base fields are copied to any target, the underline color only to another wire.
      if (!(argDataObject is ISchDataWire))
        return;
      (argDataObject as ISchDataWire).SetUnderlineColor(underlineColor);
    }

    public override void SetDefault(TUnitSystem argUnit)
    {
      base.SetDefault(argUnit);
      underlineColor = 0;
      SetLineWidth(TSize.eSmall);
      SetColor(SchDataColorPreferences.Instance.GetWire());
    }

    public override bool HandleNeeded()
    {
      return true;
    }
  }
}
