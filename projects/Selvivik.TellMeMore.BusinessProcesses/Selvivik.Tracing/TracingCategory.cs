namespace Selvivik.Tracing
{
    /// <summary>
    /// Category under which a traced call is written (named by the PerformanceTracking aspects).
    /// </summary>
    public enum TracingCategory
    {
        PerformanceLogging
    }
}
