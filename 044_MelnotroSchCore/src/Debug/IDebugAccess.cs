/*
 * Interface through which the core reports diagnostics: log lines for a debug view, model export
 * and verification, progress start and end, processing time and shutdown.
 */
using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Core.Utils;
using NLog;

namespace Melnotro.Sch.Core.Debug;

public interface IDebugAccess
{
    void DebugViewAddLine(string logMessage, LogLevel logDataLogLevel);
    void ExportModelToTextFile(SchematicData schematicDataToCompare, string additionalFilesNamesValue = "");
    IModelExporter CreateModelExporter(Func<Layer2Id, CoreObject> dataProvider);
    void ProgressStart(ProgressType progress);
    void ProgressEnd(ProgressType progress);
    void ShutDown();
    void ProcessingTime(TimeSpan elapsedProcessingTime);
    void VerifyModel(ProjectChangesWatcher projectWatcher, string currentDocumentPath, string activeDocumentPath);
}

/// <summary>
/// The aliases share values with the e-prefixed members, so ProjectLoading equals eLayer2 and the
/// two can't be separate case labels in one switch.
/// </summary>
public enum ProgressType
{
    eLayer2,
    eLayer3,
    eUdm,
    eNotification,
    // Names the callers use for these members.
    ProjectLoading = eLayer2,
    Compilation = eLayer3,
    eProgressType_Design_Compile = eUdm,
    Notification = eNotification,
}
