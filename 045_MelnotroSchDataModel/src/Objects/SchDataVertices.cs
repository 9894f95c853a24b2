/*
 * Stores vertex locations in a list addressed by 1-based indices. Writers pad with (0,0) locations
 * as needed and reads past the end return (0,0). The file form splits the points into a capped X/Y
 * block and an EX/EY overflow block, which ImportFromFile reads back.
 */
namespace Melnotro.Sch.DataModel.Objects
{
  #region Using directives

  using System;
  using System.Collections.Generic;
  using rt_basic;
  using RT_SchDataModel;

  #endregion

  public class SchDataVertices : ISchDataVertices
  {
    /// <summary>
    /// Cap on the X/Y keyed block; later locations go to the EX/EY block.
    /// </summary>
    private const int MaxExportedLocations = 50;

    private readonly List<TLocation> list = new List<TLocation>();

    #region ISchDataVertices members

    public void Assign(ISchDataVertices source)
    {
      list.Clear();
      for (int i = 1; i <= source.Count(); i++)
        list.Add(source.GetLocation(i));
    }

    public void Clear()
    {
      list.Clear();
    }

    public int Count()
    {
      return list.Count;
    }

    public TLocation GetLocation(int index)
    {
      // Any index above Count yields a (0,0) location instead of an exception.
      if (index > list.Count)
        return new TLocation { X = 0, Y = 0 };

      return list[index - 1];
    }

    public void Insert(int index, TLocation location)
    {
      // Padding to index-1 entries lets Insert work past the end: inserting at 5 into 2 items adds
      // two (0,0) entries, then the new location becomes item 5.
      ResizeListUp(index - 1);
      list.Insert(index - 1, location);
    }

    public void Remove(int index)
    {
      if (index <= list.Count)
        list.RemoveAt(index - 1);
    }

    public void SetLocation(int index, TLocation value)
    {
      ResizeListUp(index);
      list[index - 1] = new TLocation {X = value.X, Y = value.Y};
    }

    public void SetCount(int value)
    {
      // Growing then shrinking sets the exact length; a zero or negative value empties the list.
      ResizeListUp(value);
      ResizeListDown(value);
    }

    public void ExportToFile(ISchDataSerializer serializer)
    {
      // With 60 locations this writes LocationCount 50 with X1..X50 and Y1..Y50, then
      // EXTRALOCATIONCOUNT 10 with EX51..EX60 and EY51..EY60, continuing the overall numbering.
      var count = Math.Min(Count(), MaxExportedLocations);
      serializer.Export_ShortInt(count, "LocationCount");

      for (int i = 1; i <= count; i++)
      {
        string key = i.ToString();
        TLocation loc = GetLocation(i);

        serializer.Export_Coord(loc.X, "X" + key);
        serializer.Export_Coord(loc.Y, "Y" + key);
      }

      if (count == Count())
        return;

      serializer.Export_ShortInt(Count() - count, "EXTRALOCATIONCOUNT");
      for (int i = count+1; i <= Count(); i++)
      {
        var key = i.ToString();
        var loc = GetLocation(i);

        serializer.Export_Coord(loc.X, "EX" + key);
        serializer.Export_Coord(loc.Y, "EY" + key);
      }
    }

    public void ImportFromFile(ISchDataSerializer serializer, bool includeExLocations)
    {
      Clear();

      int locCount = 0;
      serializer.Import_ShortInt(ref locCount, "LocationCount");

      int extraLocCount = 0;
      if (includeExLocations)
        serializer.Import_ShortInt(ref extraLocCount, "EXTRALOCATIONCOUNT");

      // Presizing to the total lets SetLocation fill each slot in place; without
      // includeExLocations only the LocationCount block is read.
      SetCount(locCount + extraLocCount);

      for (int i = 1; i <= locCount; i++)
      {
        string key = i.ToString();
        TLocation loc = new TLocation {X = 0, Y = 0};

        serializer.Import_Coord(ref loc.X, "X" + key);
        serializer.Import_Coord(ref loc.Y, "Y" + key);

        SetLocation(i, loc);
      }

      if (includeExLocations == false) return;

      for (int i = locCount + 1; i <= (locCount + extraLocCount); i++)
      {
        string key = i.ToString();
        TLocation loc = new TLocation {X = 0, Y = 0};

        serializer.Import_Coord(ref loc.X, "EX" + key);
        serializer.Import_Coord(ref loc.Y, "EY" + key);

        SetLocation(i, loc);
      }
    }

    public void CopyFrom(ISchDataVertices source, int startIndex, int count)
    {
      Clear();

      // Copies up to count locations from 1-based startIndex, stopping at the source's end:
      // startIndex 3 and count 4 on a 5-item source copy items 3 to 5.
      int endIndex = Math.Min(source.Count(), startIndex + count - 1);
      for (int i = startIndex; i <= endIndex; i++)
        list.Add(source.GetLocation(i));
    }

    private void ResizeListUp(int count)
    {
      if (list.Capacity < count)
        list.Capacity = count;

      while (count > list.Count)
        list.Add(new TLocation { X = 0, Y = 0 });
    }

    private void ResizeListDown(int count)
    {
      count = Math.Max(0, count);
      while (count < list.Count)
        list.RemoveAt(list.Count - 1);
    }

    public void Add(TLocation location)
    {
      list.Add(location);
    }

    public void Reverse()
    {
      list.Reverse();
    }

    #endregion
  }
}
