/*
 * Helpers for parts: a containment test against a blanket, slot identifiers for multi-part
 * components in three naming styles, and display names for a component's display modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Utils
{
    public static class PartUtils
    {
        public static bool IsPartBasePartOfBlanket(PartBase partBase, Blanket blanket)
        {
            // A part counts as inside only if its location and the location of every pin returned
            // by GetPinsBase(true) lie in the blanket.
            return blanket.IsPointPartOfBlanket(partBase.Location)
                   && partBase.GetPinsBase(true).All(pin => blanket.IsPointPartOfBlanket(pin.Location));
        }

        public static string GetSlotId(int slotNumber)
        {
            if (slotNumber <= 26)
            {
                return $"{(char)('A' + slotNumber - 1)}";
            }
            //Calc spreadsheet column values. i.e. int will be eg Q instead of 17
            var slotId = new List<char>(4);
            // Bijective base-26, like spreadsheet columns, built least significant letter first
            // and then reversed. For 27: remainder 0 gives A, quotient 1, then A again, so AA. For
            // 53: A with quotient 2, then B, so BA.
            do
            {
                var temp = (slotNumber - 1) % 26;
                slotId.Add((char)('A' + temp));
                slotNumber = (slotNumber - 1) / 26;
            }
            while (slotNumber > 0);
            slotId.Reverse();
            return new string(slotId.ToArray());
        }

        public static string GetSlotId(Part part, MultiPartNaming naming = MultiPartNaming.Alphabetical)
        {
            // Single parts get no slot suffix at all.
            if (!part.IsMultiPart())
            {
                return string.Empty;
            }
            
            return GetSlotId(part.CurrentPartId, naming);
        }

        public static string GetSlotId(int slotNumber, MultiPartNaming naming)
        {
            switch (naming)
            {
                case MultiPartNaming.Alphabetical: return GetSlotId(slotNumber);
                // The numeric styles use the number itself, so slot 3 becomes .3 or :3.
                case MultiPartNaming.FullStop: return $".{slotNumber}";
                case MultiPartNaming.Colon: return $":{slotNumber}";
                default:
                    throw new ArgumentOutOfRangeException($"Unhandled value for multi part naming: {naming}");
            }
        }
        
        public static string GetAlternateName(byte displayMode, RT_SchDataModel.ISchDataComponent part)
        {
            // Mode 0 is the normal mode; other modes prefer the component's custom name and fall
            // back to Alternate followed by the number.
            if (displayMode == 0)
            {
                return "Normal";
            }
            var name = part.GetCustomDisplayModeName(displayMode);
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            return $"Alternate {displayMode}";
        }
    }
}
