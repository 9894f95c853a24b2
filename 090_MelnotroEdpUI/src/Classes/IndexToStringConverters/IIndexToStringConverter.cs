/*
 * Contract for turning a zero-based index into a display label.
 */
using System;

namespace Melnotro.Edp.UI.Classes.IndexToStringConverters
{
    public interface IIndexToStringConverter
    {
        string Convert(int index);
    }
}
