namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    /// <summary>
    /// [Service] Admin
    /// </summary>
    public enum PupilLocation
    {
        /// <summary>
        /// Local is the first value and so the default of an unset field.
        /// </summary>
        Local, Distant,
        BH_PL_Classroom,
    }
}
