/*
 * Orders schematic data objects by binary code difference when either code is above 225, otherwise
 * by owner index for save; codes 10 and 300 give 10 - 300 = -290, so x sorts first.
 */
namespace Melnotro.Sch.DataModel.Objects.Comparators
{
  using System.Collections.Generic;

  using Melnotro.Sch.DataModel.Utils;

  using Rt_Schematic;

  using RT_SchDataModel;

  public class SchDataObjectComparator : IComparer<ISchDataObject>
  {
    private const int LastOrderedBinaryCode = 225;

    public int Compare(ISchDataObject x, ISchDataObject y)
    {
      int xBinaryCode = SchDataUtils.GetBinaryCodeForObject(x);
      int yBinaryCode = SchDataUtils.GetBinaryCodeForObject(y);

      if (xBinaryCode > LastOrderedBinaryCode || yBinaryCode > LastOrderedBinaryCode)
        return xBinaryCode - yBinaryCode;

      return x.GetOwnerIndexForSave() - y.GetOwnerIndexForSave();
    }
  }
}
