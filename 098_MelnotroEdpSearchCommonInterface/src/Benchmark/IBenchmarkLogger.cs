namespace Melnotro.Edp.Search.Common.Interfaces.Benchmark
{
    /// <summary>
    /// Times an operation: Start gives a token, Stop ends it and logs the time taken.
    /// </summary>
    public interface IBenchmarkLogger
    {
        IBenchmarkToken Start(string description, string info = null);

        void LogIntermediateInfo(IBenchmarkToken token, string info);

        void Stop(IBenchmarkToken token, string info = null);
    }

    public interface IBenchmarkToken
    {
        int Id { get; }

        string Description { get; }

        void Stop();

        long GetElapsedMs();
    }
}
