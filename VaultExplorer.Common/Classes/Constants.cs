namespace VaultExplorer.Common.Constants
{
    /// <summary>
    /// The explorer's shared constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Part request fields that are the request's own bookkeeping, not parameters of the
        /// component made from it (component type, linked parts, attachment changes, note, due date).
        /// </summary>
        public static readonly string[] CParamNamesNotTransmittedToCMPLib = { "TagGuid", "Parts", "AttachmentsForAdd", "AttachmentsForDelete", "Comment", "RequiredToDate" };
    }
}
