/*
 * Typed table of Parameter rows. Unlike the Parameters entity, the version here is a string and
 * there is no library id or description.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Library
{
    internal interface IParameterDataTable : ITableBase, IEnumerable<IParameterRow>
    {
        IParameterRow AddParameterRow(string Version, int Build, DateTime ReleaseDate);
        void AddParameterRow(IParameterRow row);
        IParameterRow FindById(long Id);
        IParameterRow NewParameterRow();
        void RemoveParameterRow(IParameterRow row);
        IParameterRow this[int index] { get; }
    }
}
