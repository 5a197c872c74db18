namespace Selvivik.TellMeMore.BusinessProcesses
{
    /// <summary>
    /// Cache durations of the business process results, in seconds.
    /// </summary>
    internal static class Constants
    {
        public const int BpCacheSynthesis = 60;
        public const int BpCacheDashboardSequence = 60;
    }
}
