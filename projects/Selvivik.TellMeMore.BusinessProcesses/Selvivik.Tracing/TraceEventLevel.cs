namespace Selvivik.Tracing
{
    /// <summary>
    /// Level at which a traced call is written (named by the TMMTracing aspects of the business processes).
    /// </summary>
    public enum TraceEventLevel
    {
        Informational
    }
}
