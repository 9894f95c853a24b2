/*
 * Stores a SuggestUnfittedMethod per board name, raises a change event, and updates rules when a
 * board's BOM parameters change, reporting a bool.
 */
using System;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    public interface ISuggestUnfittedMethodsHandler
    {
        event EventHandler<SuggestUnfittedMethodChangedEventArgs> SuggestUnfittedMethodsChanged;
        SuggestUnfittedMethod GetForBoard(string boardName);
        void SetForBoard(string boardName, SuggestUnfittedMethod newMethods);
        bool UpdateRulesForBomChange(string boardName, BomParameters oldParameters);
    }
}
