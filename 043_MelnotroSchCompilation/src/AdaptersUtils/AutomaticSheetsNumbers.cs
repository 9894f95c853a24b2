/*
 * Maps schematic unique ids to sheet numbers and reports a fixed total sheet count. Both values
 * come from the constructor; the dictionary reference is stored as given.
 */
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Compilation.AdaptersUtils;

public class AutomaticSheetsNumbers : RT_Workspace.IAutomaticSheetsNumbers {
    private readonly Dictionary<Layer2Id, int> sheetNumbers;
    private readonly int totalSheetsNumber;

    public AutomaticSheetsNumbers(Dictionary<Layer2Id, int> sheetNumbers, int totalSheetsNumber) {
        this.sheetNumbers = sheetNumbers;
        this.totalSheetsNumber = totalSheetsNumber;
    }
        
    /// <summary>
    /// An id with no entry yields int.MaxValue, so it compares greater than any assigned sheet
    /// number.
    /// </summary>
    public int GetSheetNumber(string schematicUniqueId) => sheetNumbers.TryGetValue(new Layer2Id(schematicUniqueId), out var sheetNumber) ? sheetNumber : int.MaxValue;

    public int GetTotalSheetsNumber() => totalSheetsNumber;
}
