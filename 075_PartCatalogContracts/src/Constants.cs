/*
 * Holds the service's contract namespace and the default fault texts: the session and
 * access-denied messages and the operation labels that fault constructors fall back on.
 */
namespace PartCatalog.Contracts {
    public class Constants
    {
        /// <summary>
        /// Each contract attribute in these files repeats this literal instead of referring to the
        /// constant, so a change has to be made in every place.
        /// </summary>
        public const string ContractNamespace = "http://PartCatalog2.melnotro.com/";

        public const string InvalidSessionId = "Invalid session";
        public const string InvalidAccessRight = "Access Denied! The user has insufficient access rights.";

        public const string ValidateSessionOperation = "Validate session";
        public const string InvalidParameter = "Checking parameters";
    }
}
