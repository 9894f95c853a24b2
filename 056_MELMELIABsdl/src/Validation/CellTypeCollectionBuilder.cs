/*
 * Builds the cell-type set used during validation. It keeps two case-insensitive collections:
 * standard types for one chosen spec version, and user-defined or later-added types. Find searches
 * them in that order. The constructor loads the standard types before the user types, so a user
 * type with a standard name is dropped with a warning. Build then passes both collections on.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Validation
{
    internal class CellTypeCollectionBuilder
    {
        private readonly State m_state;
        private readonly StringKeyCollection<NCCellType> m_cellTypes = new StringKeyCollection<NCCellType>(StringComparer.OrdinalIgnoreCase);
        private readonly StringKeyCollection<NCCellType> m_userCellTypes = new StringKeyCollection<NCCellType>(StringComparer.OrdinalIgnoreCase);

        public CellTypeCollectionBuilder(State state)
        {
            m_state = state;
            SelectSpecCellTypes();
            AddUserCellTypes();
        }

        public NCCellType Find(string name) => m_cellTypes[name] ?? m_userCellTypes[name];
        
        public void AddUserCellType(NCCellType cellType) => m_userCellTypes.Add(cellType);

        public CellTypeCollection Build() => new CellTypeCollection(m_cellTypes, m_userCellTypes);

        private void SelectSpecCellTypes()
        {
            SpecVersion version = m_state.Data.Spec;
            // Unless strict and a version is given, the 2001 standard types are used whatever
            // version the description declares.
            if (version == SpecVersion.None || !m_state.Strict) // Only use the latest spec for the cell types if we are strict.
            {
                version = SpecVersion.Std_1149_1_2001;
            }

            // If this is a 1149.6 BSDL file, then always set the version to 1149.6-2003 because
            // it only contains extensions to 1149.1 and it doesn't have a CELLS attribute.
            if (m_state.Data.Dot6)
            {
                // This override comes after the strict check, so 1149.6 descriptions use these
                // types in both modes.
                version = SpecVersion.Std_1149_6_2003;
            }

            m_cellTypes.AddRange(CellTypes.GetStandardCellTypes(version));
        }

        private void AddUserCellTypes()
        {
            foreach (var cellType in m_state.Data.UserCellTypes)
            {
                // Find searches both collections, so a name repeated among the user types also
                // warns, and only the first definition is kept.
                if (Find(cellType.Name) == null)
                {
                    AddUserCellType(cellType);
                }
                else
                {
                    m_state.Errors.AddWarning($"Cell type {cellType.Name} defined more than once");
                }
            }
        }
    }
}
