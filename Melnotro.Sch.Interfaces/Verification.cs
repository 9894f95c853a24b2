using System.Collections.Generic;
using RT_ClientServerInterface;
using RT_Workspace;

namespace Melnotro.Sch.Interfaces.Verification
{
    /// <summary>A violation found by the schematic check engine.</summary>
    public interface ISchViolation
    {
        TErrorKind ErrorKind { get; }
        TErrorLevel ErrorLevel { get; }
        TConnectionCode Code1 { get; }
        TConnectionCode Code2 { get; }
        bool IsSuppressed { get; }

        /// <summary>The objects the violation is about.</summary>
        IReadOnlyList<object> AffectedObjects { get; }

        string DocumentPath();

        string Description();
    }

    /// <summary>The violations of a compiled project, as the host shows them.</summary>
    public interface IViolationManager
    {
        void AddViolation(IViolation violation);

        void AddViolation(ISchViolation violation);

        IReadOnlyList<IViolation> GetViolations();

        IViolation GetViolation(int index);

        void ClearViolations();

        void Sort();

        void ClearMessagesManager();

        int PopulateMessagesManager(bool showMessagePanel);

        TErrorLevel GetErrorLevelByErrorKind(TErrorKind errorKind);

        TErrorLevel GetErrorLevelByConnectionCode(TConnectionCode code1, TConnectionCode code2);

        /// <summary>Marks the schematic objects of the violations; returns how many were marked.</summary>
        int PopulateSchematicObjectsErrorFields();

        void CurrentDocumentChanged();
    }

    /// <summary>Takes the violations a check produced.</summary>
    public interface IViolationConsumer
    {
        void Consume(IEnumerable<ISchViolation> violations, IViolationManager violationManager, bool deleteExisting);
    }
}
