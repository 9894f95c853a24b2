/*
 * Wraps the undo action from McdBoardBuilder.Build in the ActionDisposable base.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    internal class McdElements : ActionDisposable
    {
        public McdElements(Action onDispose) : base(onDispose)
        {
        }
    }
}
