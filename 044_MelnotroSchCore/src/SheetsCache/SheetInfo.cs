/*
 * Holds a data sheet together with a last-write timestamp; both are fixed at construction.
 */
using System;
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.Core.SheetsCache
{
    public class SheetInfo
    {
        public SchDataSheet Sheet { get; }
        
        public DateTime LastWriteTime { get; }

        public SheetInfo(SchDataSheet sheet, DateTime lastWriteTime)
        {
            Sheet = sheet;
            LastWriteTime = lastWriteTime;
        }
    }
}
