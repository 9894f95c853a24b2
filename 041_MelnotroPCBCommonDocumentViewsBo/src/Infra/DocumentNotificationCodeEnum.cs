/*
 * Named codes for document and project notifications: lifecycle, compilation, workspace load and
 * save, routing, ownership, software platform and wave signal events. Every member has an explicit
 * value, and the numbering has gaps (no 5, 13, 14 or 20) and jumps to separate ranges at 101, 200,
 * 300, 400 and 500. Casting an arbitrary integer to this type can therefore produce a value with
 * no name. Changing a number changes which integer a member stands for.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public enum DocumentNotificationCodeEnum
    {
        DocumentLoading = 0,
        DocumentOpening = 1,
        DocumentClosing = 2,
        DocumentActivating = 3,
        DocumentNameChanging = 4,
        DocumentCompiled = 6,
        DocumentCompiling = 7,
        DocumentBeforeClose = 8,
        DocumentProjectChanged = 9,
        DocumentSaved = 10,
        DocumentModifiedChanged = 11,
        DocumentHidden = 12,
        DocumentProjectActivating = 15,
        DocumentScrapCompiling = 16,
        DocumentScrapCompiled = 17,
        ProjectClosing = 18,
        DocumentClosed = 19,
        ProjectVariantChanged = 21,
        ProjectDeviceSheetsChanged = 22,
        DocumentGenerated = 23,
        DocumentRemoved = 24,
        DocumentPreviewUpdated = 25,
        DocumentProjectPreviewGenerationStarted = 26,
        DocumentProjectPreviewGenerationFinished = 27,
        DocumentWorkspaceLoadBegin = 101,
        DocumentWorkspaceLoadEnd = 102,
        DocumentWorkspaceSaveBegin = 103,
        DocumentWorkspaceSaveEnd = 104,
        DocumentRouterStarted = 200,
        DocumentRouterStopped = 201,
        DocumentOwnershipChanged = 300,
        DocumentChangedOutsideEditor = 301,
        DocumentSwPlatformOpened = 400,
        DocumentSwPlatformChanged = 401,
        DocumentSwPlatformOptionChanged = 402,
        DocumentSwPlatformCompiled = 403,
        DocumentHDLWaveSignalDeleting = 500,
    }
}
