namespace Selvivik.Tracing
{
    /// <summary>
    /// Level of a trace event.
    /// </summary>
    public enum TraceEventLevel
    {
        Informational
    }
}
