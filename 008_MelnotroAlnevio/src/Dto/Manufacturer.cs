/*
 * A manufacturer name with an optional list of aliases, which can be cloned through ICloneable.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    public class Manufacturer : ICloneable
    {
        public string Name { get; set; }

        public List<string> Aliases { get; set; }

        public object Clone()
        {
            var m = new Manufacturer { Name = Name };

            if (Aliases != null)
            {
                // Copies the alias list, so edits to the clone's list leave the original's list
                // alone. A null list stays null in the clone.
                m.Aliases = new List<string>(Aliases);
            }

            return m;
        }
    }

    #endregion
}
