namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Common constants of the learning pages.
    /// </summary>
    public struct CommonConsts
    {
        /// <summary>
        /// Number of sub activities of an activity.
        /// </summary>
        public const int SubActivityNumberOfActivity = 1;
    }
}
