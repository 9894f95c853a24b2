/*
 * Represents a unit known only by its text. Name, designator and display designator all equal the
 * given string. Id, Dimension and System hold -1 values, and ValueType is double. Conversion
 * members stay unset, and the designator-pattern members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melnotro.Data.Dimensional;

// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    internal class UnknownUnit : IDimUnit
    {
        private const UnitSystem UnknownUnitSystem = (UnitSystem)(-1);
        private const Dimension UnknownDimension = (Dimension)(-1);

        /// <summary>
        /// Every instance gets the same Dimension and UnitId in its Id, whatever its name, so the
        /// name is the only thing that tells two unknown units apart.
        /// </summary>
        private const int UnknownUnitId = -1;
        private static readonly Type UnknownValuType = typeof(double);

        public UnknownUnit(string name)
        {
            Name = name;
            Designator = name;
            DisplayDesignator = name;
            Id = new DimUnitId { Dimension = UnknownDimension, UnitId = UnknownUnitId };
            Dimension = UnknownDimension;
            ValueType = UnknownValuType;
            System = UnknownUnitSystem;
        }

        public string Name { get; }
        public DimUnitId Id { get; }
        public Type ValueType { get; }
        public UnitSystem System { get; }
        public Dimension Dimension { get; }
        public string Designator { get; }
        public string DisplayDesignator { get; }
        /// <summary>
        /// IsStandard is the only flag set to true; the other flags default to false.
        /// </summary>
        public bool IsStandard { get; } = true;

        /// <summary>
        /// These members are never assigned, so BaseUnit and both unit lists are null, Scale and
        /// Offset are 0, and the remaining flags and ints are false and 0.
        /// </summary>
        public IDimUnit BaseUnit { get; }
        public IReadOnlyList<IDimUnit> NumeratorUnits { get; }
        public IReadOnlyList<IDimUnit> DenominatorUnits { get; }
        public decimal Scale { get; }
        public decimal Offset { get; }
        public bool DoNotSuggest { get; }
        public bool DoNotAutoselect { get; }
        public int DefaultOrdering { get; }
        public int AutoselectGroup { get; }
        public bool AutoselectIntegerOnly { get; }


        /// <summary>
        /// Both overloads ignore culture and profile and return the given name unchanged.
        /// </summary>
        public string GetDisplayDesignator(CultureInfo cultureInfo = null)
        {
            return DisplayDesignator;
        }

        public string GetDisplayDesignator(DimProfile profile, CultureInfo cultureInfo = null)
        {
            return DisplayDesignator;
        }

        /// <summary>
        /// Callers must not use these patterns to parse or match text for this unit.
        /// </summary>
        public string[] DesPatterns => throw new NotSupportedException();
        public string[] GetLocalizedDesPatterns(CultureInfo cultureInfo = null)
        {
            throw new NotSupportedException();
        }
    }
}
