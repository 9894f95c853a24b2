namespace Melnotro.WebAppHost.Constants
{
    /// <summary>
    /// Positive codes select panels 1 to 4; negative codes are commands, with the argument each
    /// takes shown in parentheses.
    /// </summary>
    public static class StatusBarCommands
    {
        /// <summary>
        /// After Status Bar Panel 1 is updated, it is pushed onto the stack, updated with new info, 
        /// then pop'ed to undo user operation. Represents Hints from clicked object.
        /// </summary>
        public const int StatusBarPanel1 = 1;
        /// <summary>
        /// After Status Bar Panel 2 is updated, it is pushed onto the stack, updated with new info, 
        /// then pop'ed to undo user operation. Represents Location and Grid.
        /// </summary>
        public const int StatusBarPanel2 = 2;
        /// <summary>
        /// After Status Bar Panel 3 is updated, it is pushed onto the stack, updated with new info, 
        /// then pop'ed to undo user operation. Represents cursor location and etc.
        /// </summary>
        public const int StatusBarPanel3 = 3;
        /// <summary>
        /// After Status Bar Panel 4 is updated, it is pushed onto the stack, updated with new info, 
        /// then pop'ed to undo user operation. Represents command key sequence and etc.
        /// </summary>
        public const int StatusBarPanel4 = 4;

        /// <summary>
        /// To clear status bar panel and set it to default.
        /// </summary>
        public const int StatusBarSetDefault = -1;
        /// <summary>
        /// To change the status bar caption. (char* message)
        /// </summary>
        public const int StatusBarWindowCaption = -2;

        /// <summary>
        /// To push the status bar histories (Push panels 1 to 4) in the stack.
        /// </summary>
        public const int StatusBarPush = -3;
        /// <summary>
        /// To pop the previous 4 status bar messages out of the stack.
        /// </summary>
        public const int StatusBarPop = -4;

        /// <summary>
        /// To start progress bar. (int maxlimit)
        /// </summary>
        public const int StatusBarProgressBarStart = -5;
        /// <summary>
        /// To stop progress bar. (None)
        /// </summary>
        public const int StatusBarProgressBarStop = -6;
        /// <summary>
        /// To increment progress bar. (int increment)
        /// </summary>
        public const int StatusBarProgressBarStep = -7;

        /// <summary>
        /// To start complex operation. (char* message)
        /// </summary>
        public const int StatusBarComplexOpBegin = -8;
        /// <summary>
        /// To stop complex operation. (None)
        /// </summary>
        public const int StatusBarComplexOpEnd = -9;

        /// <summary>
        /// To start undetermined progress bar. (char* message)
        /// </summary>
        public const int StatusBarUndeterminedOpBegin = -10;
        /// <summary>
        /// To stop undetermined progress bar. (None)
        /// </summary>
        public const int StatusBarUndeterminedOpEnd = -11;
    }
}
