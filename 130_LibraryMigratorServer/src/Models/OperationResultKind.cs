/*
 * Severity of an operation's outcome: success, warning or failure.
 */
namespace LibraryMigrator.Server.Models
{
    public enum OperationResultKind
    {
        Success,
        Warning,
        Failure
    }
}
