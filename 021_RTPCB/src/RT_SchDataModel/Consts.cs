/*
 * Holds integer codes: fifteen event codes, each name mapped to a distinct number from 1 to 15,
 * and two file-mode values. Because no two event names share a number, a received code identifies
 * exactly one event.
 */
namespace RT_SchDataModel
{
    // ReSharper disable once CheckNamespace
    public class Consts
    {
        public const int cSchDataEventCodeBeforeExport = 1;

        public const int cSchDataEventCodeAfterExport = 2;

        public const int cSchDataEventCodeBeforeImport = 3;

        public const int cSchDataEventCodeAfterImport = 4;

        public const int cSchDataEventCodeAfterImportDocument = 5;

        public const int cSchDataEventCodeDataObjectCreating = 6;

        public const int cSchDataEventCodeDataObjectDestroying = 7;

        public const int cSchDataEventCodeDataObjectAfterImport = 8;

        public const int cSchDataEventCodeDataObjectBeforeExport = 9;

        public const int cSchDataEventCodeDataObjectAfterExport = 10;

        public const int cSchDataEventCodeFillAutoJunctionList = 11;

        public const int cSchDataEventCodeAddComponentSimImplementation = 12;

        public const int cSchDataEventCodeDataObjectAlign = 13;

        public const int cSchDataEventCodeDataObjectCloneForExport = 14;

        public const int cSchDataEventCodeUpdateComponentList = 15;

        /// <summary>
        /// The read and write modes have different values, so comparing a mode against either
        /// constant tells the two apart.
        /// </summary>
        public const int cFileModeOpenRead = 0;

        public const int cFileModeOpenWrite = 65280;
    }
}
