namespace Melnotro.Alnevio.Dto
{
    /// <summary>
    /// Error code and message; AlnevioRequestException takes its Message from here.
    /// </summary>
    public class ErrorInfo
    {
        public string ErrorCode { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Wrapper whose ResponseStatus holds the error details.
    /// </summary>
    public class ErrorResponse
    {
        public ErrorInfo ResponseStatus { get; set; }
    }
}
