/*
 * Defines integer notification codes: five cross-select codes from 300 to 340 in steps of 10, and
 * ten view codes numbered consecutively from 368 to 377.
 */
namespace EDP.Common.Notifications
{
    public class Consts
    {
        /// <summary>
        /// All fifteen values are distinct, so code that switches on them can tell every one apart.
        /// Each Begin code is declared directly beside its matching End code.
        /// </summary>
        public const int cFastCrossSelect                           = 300;

        public const int cBatchFastCrossSelectBegin                 = 310;

        public const int cBatchFastCrossSelectEnd                   = 320;

        public const int cSysBatchFastCrossSelectBegin             = 330;

        public const int cSysBatchFastCrossSelectEnd               = 340;

        public const int cViewNotification_InteractiveProcessBegin              = 368;

        public const int cViewNotification_InteractiveProcessEnd                = 369;

        public const int cViewNotification_InteractiveProcessPropertyChanged    = 370;

        public const int cViewNotification_PointerProcessBegin                  = 371;

        public const int cViewNotification_PointerProcessEnd                    = 372;

        public const int cViewNotification_ShowObjectsProperties                = 373;

        public const int cViewNotification_DraggingBegin                        = 374;

        public const int cViewNotification_DraggingEnd                          = 375;

        public const int cViewNotification_InteractiveProcessGlobalBegin        = 376;

        public const int cViewNotification_InteractiveProcessGlobalEnd          = 377;
    }
}
