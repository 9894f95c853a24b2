namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>The company part-number file could not be read while matching devices.</summary>
    public class CompanyPartNumbersException : Exception
    {
        public CompanyPartNumbersException(string message) : base(message)
        {
        }
    }
}
