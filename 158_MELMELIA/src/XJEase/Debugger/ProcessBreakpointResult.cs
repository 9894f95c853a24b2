/*
 * Pairs the action to take after a breakpoint with the breakpoint to run to. The two constructors
 * keep the rule that Cursor is non-null only when Action is RunToCursor.
 */
using System;

namespace MELMELIA.XJEase.Debugger
{
    public struct ProcessBreakpointResult
    {
        public readonly BreakpointNextAction Action;
        public readonly Breakpoint Cursor;

        public ProcessBreakpointResult(BreakpointNextAction action)
        {
            // RunToCursor without a target is rejected here, so the Breakpoint constructor is the
            // only way to build that action.
            if (action == BreakpointNextAction.RunToCursor)
            {
                throw new ArgumentException("Must pass the cursor to run to when using RunToCursor");
            }
            Action = action;
            Cursor = null;
        }

        public ProcessBreakpointResult(Breakpoint cursor)
        {
            Action = BreakpointNextAction.RunToCursor;
            Cursor = cursor;
        }

        /// <summary>
        /// Prints just the action when there is no cursor, and otherwise appends the cursor in
        /// parentheses.
        /// </summary>
        public override string ToString()
        {
            if (Cursor == null)
            {
                return Action.ToString();
            }
            else
            {
                return $"{Action} ({Cursor})";
            }
        }
    }
}
