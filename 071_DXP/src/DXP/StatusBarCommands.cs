namespace DXP
{
    public static class StatusBarCommands
    {
        public const int cStatusBarPanel1 = 1;
        public const int cStatusBarPanel2 = 2;
        public const int cStatusBarPanel3 = 3;
        public const int cStatusBarPanel4 = 4;
        public const int cStatusBarSetDefault = -1;
        public const int cStatusBarWindowCaption = -2;
        public const int cStatusBarPush = -3;
        public const int cStatusBarPop = -4;
        public const int cStatusBarProgressBarStart = -5;
        public const int cStatusBarProgressBarStop = -6;
        public const int cStatusBarProgressBarStep = -7;
        public const int cStatusBarComplexOpBegin = -8;
        public const int cStatusBarComplexOpEnd = -9;
        public const int cStatusBarUndeterminedOpBegin = -10;
        public const int cStatusBarUndeterminedOpEnd = -11;
    }
}
