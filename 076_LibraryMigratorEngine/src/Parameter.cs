/*
 * A named string parameter with a visibility flag.
 */
using System;

namespace LibraryMigrator.Engine
{
    public partial class Parameter : ICloneable
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>
        /// Returns a new Parameter carrying the same three values, so later changes to either
        /// object leave the other untouched.
        /// </summary>
        public object Clone()
        {
            return new Parameter
            {
                Name = Name,
                Value = Value,
                IsVisible = IsVisible
            };
        }
    }
}
