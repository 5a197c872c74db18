namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    #region Using


    #endregion

    /// <summary>
    /// What is the type of the right of use
    /// </summary>
    public enum RightOfUseType
    {
        /// <summary>
        /// The type is duration
        /// </summary>
        Duration,

        /// <summary>
        /// The type is period quantity
        /// </summary>
        Period,

        /// <summary>
        /// The type is number of use
        /// </summary>
        NumberOfUse,
    }
}
