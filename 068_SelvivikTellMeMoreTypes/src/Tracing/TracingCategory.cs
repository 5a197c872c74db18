namespace Selvivik.Tracing
{
    /// <summary>
    /// Category (log) a trace is written to.
    /// </summary>
    public enum TracingCategory
    {
        PerformanceLogging
    }
}
