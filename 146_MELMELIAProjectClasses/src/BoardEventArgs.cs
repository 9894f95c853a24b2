/*
 * Carries the Board that a raised event concerns to its handlers.
 */
using System;

namespace MELMELIA.ProjectClasses
{
    public class BoardEventArgs : EventArgs
    {
        public readonly Board Board;

        public BoardEventArgs(Board board)
        {
            Board = board;
        }
    }
}
