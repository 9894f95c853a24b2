/*
 * A sheet entry on a sheet symbol that carries a fixed harness type and recognises designators
 * written as repeat(name) when its owning symbol is itself a repeat.
 */
using System;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Data.Design.Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Design;

public class SheetEntry : BasicEntry, IHasHarnessType, ITraceObject, IFloatableObject
{
    public new ISchDataSheetEntry SchData => base.SchData as ISchDataSheetEntry;

    private readonly string harnessType;

    public SheetEntry(Layer2Id id, string harnessType) : base(id)
    {
        this.harnessType = harnessType;
    }

    public SheetEntry(SheetEntry sheetEntry) : base(sheetEntry)
    {
        harnessType = sheetEntry.harnessType;
    }

    public new SheetSymbol OwnerObject => base.OwnerObject as SheetSymbol;

    public string GetHarnessType()
    {
        return harnessType;
    }

    public bool IsRepeat()
    {
        return Designator.StartsWith("repeat(", StringComparison.OrdinalIgnoreCase) &&
               Designator.EndsWith(")") && OwnerObject.IsRepeat();
    }

    public bool TryGetRepeatName(out string repeatName)
    {
        if (IsRepeat())
        {
            // Strips the "repeat(" prefix and ")" suffix: for "repeat(A)" the start is 7 and the
            // length 9 - 8 = 1, giving "A".
            repeatName = Designator.Substring("repeat(".Length, Designator.Length - "repeat()".Length);
            return true;
        }

        repeatName = string.Empty;
        return false;
    }

    public string GetDesignatorWithoutRepeat()
    {
        return TryGetRepeatName(out var name) ? name : Designator;
    }

    /// <summary>
    /// An entry counts as floating exactly when it has no connection.
    /// </summary>
    public bool IsFloating()
    {
        return !HasConnection();
    }
}
