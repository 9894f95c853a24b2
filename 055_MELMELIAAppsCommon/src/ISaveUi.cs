/*
 * Shows Save As errors and returns a bool answer.
 */
using System.Collections.Generic;

using MELMELIA.Errors;

namespace MELMELIA.AppsCommon
{
    public interface ISaveUi
    {
        bool OnSaveAsError(IEnumerable<Error> errors);
    }
}
