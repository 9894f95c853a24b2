/*
 * Holds every TObjectId enumeration value in a static list, filled once before the class is first
 * used.
 */
namespace Melnotro.PCBLIB.DocumentViews.Extentions
{
    using System;
    using System.Collections.Generic;

    using RT_PCB;

    public static class TObjectSetExtention
    {
        static List<TObjectId> processPrimitiveIds = new List<TObjectId>((TObjectId[])Enum.GetValues(typeof(TObjectId)));
    }
}
