/*
 * Holds a named collection of parsed cells, and the constructor points each cell's Library back at
 * this library. Lookups compare names with EdifUtils.NamesEqual and return the first match, or
 * null when none matches. Print lists the cells ordered by Edif name.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   A collection of cells.
  /// </summary>
  class CLib
  {
    public CNameDef Name { get; }
    public List<CCell> Cells { get; }
    public CLib( CNameDef name, List<CCell> cells )
    {
      Name = name;
      Cells = cells;
      foreach( var cell in cells )
        cell.Library = this;
    }

    public CCell FindCell( CNameRef name )
    {
      return FindCell( name.Name );
    }

    public CCell FindCell( string name )
    {
      return Cells.Find( c => EdifUtils.NamesEqual( c.Name, name ) );
    }

    public void Print( TraceWriter writer )
    {
      writer.WriteLine( $"Library: {Name}" );
      using( writer.IncreaseIndent() )
      {
        writer.WriteLine( "Cells:" );
        using( writer.IncreaseIndent() )
          foreach( var cell in Cells.OrderBy( c => c.Name.EdifName ) )
            cell.Print( writer );
      }
    }

    public override string ToString()
    {
      return Name.ToString();
    }
  }
}
