/*
 * Keeps one connected flag for each unordered pair of codes in SchDataConsts.ConnectionCodeSet,
 * same-code pairs included, all unconnected when an array is constructed. Lookups accept the two
 * codes in either order. The text form is a comma-separated list of names such as PNI_PNO for
 * connected pairs; imports look for each pair's name, in either code order and ignoring case,
 * anywhere in the given string.
 */
namespace Melnotro.Sch.DataModel.Objects.Types
{
  #region Using directives

  using System.Collections.Generic;
  using System.Linq;
  using RT_SchDataModel;
  using RT_Workspace;

  #endregion

  using System;

  #region Pin connection class

  /// <summary>
  /// One table entry: two connection codes and whether that pair is marked connected.
  /// </summary>
  public class SchDataConnectionPair
  {
    #region Properties

    public TConnectionCode Code1 { get; set; }
    public TConnectionCode Code2 { get; set; }
    public bool Connected { get; set; }

    #endregion

    #region Constructors and destructors

    public SchDataConnectionPair(TConnectionCode argCode1, TConnectionCode argCode2, bool argConnected)
    {
      this.Code1 = argCode1;
      this.Code2 = argCode2;
      this.Connected = argConnected;
    }

    #endregion
  }

  #endregion

  #region Pin connection array class

  public class SchDataConnectionPairArray : ISchDataConnectionPairArray
  {
    #region Private data

    /// <summary>
    /// Holds n(n+1)/2 entries for n codes in the set; 3 codes give 6 pairs.
    /// </summary>
    private readonly List<SchDataConnectionPair> list;

    #endregion

    #region Construction and destruction

    public SchDataConnectionPairArray()
    {
      list = new List<SchDataConnectionPair>();
      // Filling the table here is what lets GetItem find every pair; GetValue and SetValue throw
      // for a pair missing from it.
      InitData();
    }

    #endregion

    #region ISchDataConnectionPairArray members

    public void Assign(ISchDataConnectionPairArray argSource)
    {
      // Rebuilds the pairs in the same order as InitData, taking each flag from argSource, which
      // must answer for every pair of the set.
      list.Clear();
      var codeSet = SchDataConsts.ConnectionCodeSet;

      for (int i = 0; i < codeSet.Length; i++)
        for (int j = i; j < codeSet.Length; j++)
        {
          var code1 = codeSet[i];
          var code2 = codeSet[j];

          var item = new SchDataConnectionPair(code1, code2, argSource.GetValue(code1, code2));
          list.Add(item);
        }
    }

    public ISchDataConnectionPairArray Replicate()
    {
      var result = new SchDataConnectionPairArray();
      result.Assign(this);

      return result;
    }

    public bool Equals(ISchDataConnectionPairArray argArray)
    {
      if (argArray == null)
        return false;

      // Only this table's pairs are checked, each against argArray's GetValue for the same codes.
      foreach (var item in list)
        if (item.Connected != argArray.GetValue(item.Code1, item.Code2))
          return false;

      return true;
    }

    public int ConnectedCount()
    {
      return list.Count(item => item.Connected);
    }

    public ISchDataConnectionPairArray CreateNew()
    {
      return new SchDataConnectionPairArray();
    }

    public bool GetValue(TConnectionCode argIndex1, TConnectionCode argIndex2)
    {
      return GetItem(argIndex1, argIndex2).Connected;
    }

    public void ImportFromString(string argData)
    {
      // Every pair is set: named pairs become true and all others false.
      foreach (var item in list)
        item.Connected = IsConnectionPairInString(item.Code1, item.Code2, argData);
    }

    public void SetValue(TConnectionCode argIndex1, TConnectionCode argIndex2, bool argValue)
    {
      GetItem(argIndex1, argIndex2).Connected = argValue;
    }

    public void ImportValueFromString(string argData, bool argValue)
    {
      // Unlike ImportFromString, pairs not named in argData keep their current flag.
      foreach (var item in list)
        if (IsConnectionPairInString(item.Code1, item.Code2, argData))
          item.Connected = argValue;
    }

    public string ExportToString()
    {
      // Names follow the code order stored in the table; with nothing connected the result is an
      // empty string.
      return string.Join(",", list
                                .Where(i => i.Connected)
                                .Select(item => GetConnectionPairNameByCode(item.Code1, item.Code2)));
    }

    public void SetValueToAll(bool argValue)
    {
      foreach (var item in list)
        item.Connected = argValue;
    }

    #endregion

    #region Private methods

    private void InitData()
    {
      var codeSet = SchDataConsts.ConnectionCodeSet;
      for (int i = 0; i < codeSet.Length; i++)
        for (int j = i; j < codeSet.Length; j++)
        {
          SchDataConnectionPair item = new SchDataConnectionPair(codeSet[i], codeSet[j], false);
          list.Add(item);
        }
    }

    private SchDataConnectionPair GetItem(TConnectionCode argIndex1, TConnectionCode argIndex2)
    {
      // Linear search matching both orders, so asking for (B, A) finds the entry stored as (A, B).
      foreach (var item in list)
        if ((item.Code1 == argIndex1 && item.Code2 == argIndex2) ||
            (item.Code1 == argIndex2 && item.Code2 == argIndex1))
          return item;

      throw new Exception("Item not found");
    }

    private string GetConnectionNameByCode(TConnectionCode argCode)
    {
      // Any code without a case here throws, and export and import both reach this through
      // GetConnectionPairNameByCode.
      switch (argCode)
      {
        case TConnectionCode.ctNonBusConnectI:
          return "PNI";
        case TConnectionCode.ctNonBusConnectB:
          return "PNB";
        case TConnectionCode.ctNonBusConnectO:
          return "PNO";
        case TConnectionCode.ctNonBusConnectC:
          return "PNC";
        case TConnectionCode.ctNonBusConnectP:
          return "PNP";
        case TConnectionCode.ctNonBusConnectZ:
          return "PNZ";
        case TConnectionCode.ctNonBusConnectE:
          return "PNE";
        case TConnectionCode.ctNonBusConnectR:
          return "PNR";
        case TConnectionCode.ctNonBusTristateI:
          return "PTI";
        case TConnectionCode.ctNonBusTristateO:
          return "PTO";
        case TConnectionCode.ctNonBusTristateB:
          return "PTB";
        case TConnectionCode.ctNonBusTristateU:
          return "PTU";
        case TConnectionCode.ctUnidirectionalInput:
          return "SEI";
        case TConnectionCode.ctUnidirectionalOutput:
          return "SEO";
        case TConnectionCode.ctUnidirectionalBidir:
          return "SEB";
        case TConnectionCode.ctUnidirectionalUnknown:
          return "SEU";
        case TConnectionCode.ctBusConnect:
          return "UNC";
      }

      throw new Exception("Connection code is unsupported");
    }

    private string GetConnectionPairNameByCode(TConnectionCode argCode1, TConnectionCode argCode2)
    {
      return GetConnectionNameByCode(argCode1) + "_" + GetConnectionNameByCode(argCode2);
    }

    private bool IsConnectionPairInString(TConnectionCode argCode1, TConnectionCode argCode2, string argData)
    {
      if (argData == null)
        return false;

      string pairName1 = GetConnectionPairNameByCode(argCode1, argCode2);
      string pairName2 = GetConnectionPairNameByCode(argCode2, argCode1);

      // Both orders are tried, so 'pno_pni' marks the same pair as 'PNI_PNO'.
      if (argData.IndexOf(pairName1, StringComparison.OrdinalIgnoreCase) != -1 ||
          (argData.IndexOf(pairName2, StringComparison.OrdinalIgnoreCase) != -1))
        return true;

      return false;
    }

    #endregion
  }

  #endregion
}
