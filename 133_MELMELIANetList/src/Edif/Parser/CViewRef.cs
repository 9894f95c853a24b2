using System.Linq;
using MELMELIA.NetList.Edif.Flatten;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   An edif cell/view reference.  This references a specified view containing
  ///   the logic for an element in the cell.
  /// </summary>
  class CViewRef
  {
    public CViewRef( CNameRef name, CCellRef cell )
    {
      ViewName = name;
      CellRef = cell;
    }

    /// <summary>
    ///   Get the view which this reference refers to
    /// </summary>
    /// <param name="parserState">The application's state.</param>
    /// <param name="parentLib">The cell's parent library - used for displaying errors.</param>
    /// <returns>WCell describing the view.</returns>
    public WCell Resolve( ParserState parserState, CLib parentLib )
    {
      // A missing cell returns null only when IgnoreMissingCells is set; otherwise it throws. A
      // missing view always throws.
      var referencedCell = CellRef.Resolve( parserState, parentLib );
      if( referencedCell == null )
        if( parserState.IgnoreMissingCells )
          return null;
        else
          throw new FlattenException( "Cell " + CellRef.CellName.Name + " not found in " + ( parentLib?.Name?.DisplayName ?? "library" ) + "." );

      var view = referencedCell.Views.FirstOrDefault( v => EdifUtils.NamesEqual( v.Name, ViewName ) );
      if( view == null )
        throw new FlattenException( "View " + ViewName.Name + " not found in " + referencedCell.Name.DisplayName + "." );
      // A new WCell is built on every call, so callers can rename and instantiate it freely.
      return new WCell( view, parserState );
    }

    public void Print( TraceWriter writer )
    {
      CellRef?.Print( writer );
    }

    public override string ToString()
    {
      return $"%{ViewName} of cell {CellRef}";
    }

    /// <summary>
    ///   The view name.
    /// </summary>
    public CNameRef ViewName { get; }

    /// <summary>
    ///   The cell containing the view.
    /// </summary>
    public CCellRef CellRef { get; }

    /// <summary>
    /// -1 means no position; CViewRefList and CViewRefList2D set these to the reference's place in
    /// the list.
    /// </summary>
    public int Index1 { get; set; } = -1;
    public int Index2 { get; set; } = -1;
  }
}
