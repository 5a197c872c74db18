namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    /// <summary>
    /// [Service] Admin
    /// </summary>
    public enum RecoMode
    {
        /// <summary>
        /// Yes is value 0, so an unset RecoMode reads as Yes, not No.
        /// </summary>
        Yes, No,
        BH_RM_None,
    }
}
