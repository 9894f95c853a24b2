/*
 * Holds the standard and user cell-type collections supplied by the caller and exposes both for
 * enumeration. The indexer tries the standard set first and falls back to the user set only when
 * that lookup gives null.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl
{
    internal class CellTypeCollection
    {
        public IEnumerable<NCCellType> Standard => m_standard;
        public IEnumerable<NCCellType> User => m_user;

        private readonly StringKeyCollection<NCCellType> m_standard = new StringKeyCollection<NCCellType>(StringComparer.OrdinalIgnoreCase);
        private readonly StringKeyCollection<NCCellType> m_user = new StringKeyCollection<NCCellType>(StringComparer.OrdinalIgnoreCase);

        public CellTypeCollection(StringKeyCollection<NCCellType> standard, StringKeyCollection<NCCellType> user)
        {
            // This replaces the initializers' collections, so name matching follows the comparer
            // of the collections passed in.
            m_standard = standard;
            m_user = user;
        }

        public NCCellType this[string name]
        {
            get
            {
                return m_standard[name] ?? m_user[name];
            }
        }
    }
}
