using System;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// The board whose unfitted-suggestion methods were set, and the methods it now has.
    /// </summary>
    public class SuggestUnfittedMethodChangedEventArgs : EventArgs
    {
        public SuggestUnfittedMethodChangedEventArgs(string boardName, SuggestUnfittedMethod methods)
        {
            BoardName = boardName;
            Methods = methods;
        }

        public string BoardName { get; }

        public SuggestUnfittedMethod Methods { get; }
    }
}
