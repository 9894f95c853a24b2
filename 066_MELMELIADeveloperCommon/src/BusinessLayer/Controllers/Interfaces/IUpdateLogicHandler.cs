/*
 * Declares a callback taking string-keyed logic definitions, returning a flag and an out string
 * sequence.
 */
using MELMELIA.Collections;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces
{
    /// <summary>
    /// Implementations must assign the out sequence before every return, including false.
    /// </summary>
    public delegate bool UpdateLogicHandler(
        StringKeyCollection<UpdatedLogicDefinition> logicUsed, 
        out System.Collections.Generic.IEnumerable<string> logicToUpdate);
}
